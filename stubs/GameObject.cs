// A plain stand-in for the Unity engine: objects and the components they hold.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // A MonoBehaviour joins the running scene and gets its Awake at once.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // Awake runs here even when the object is inactive; Unity waits to call it until the
            // object is first active.
            if (component is MonoBehaviour behaviour)
            {
                Engine.Add(behaviour);
                behaviour.Call("Awake");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            // A parameter never set reads as false here; Unity also gives false but logs a
            // warning.
            return bools.TryGetValue(name, out var value) && value;
        }
    }

    // There is no sound device here: a sound prints which object sounds.
    public class AudioSource : Component
    {
        public void Play()
        {
            System.Console.WriteLine(gameObject.name + " sounds");
        }

        public void PlayDelayed(float delay)
        {
            System.Console.WriteLine(gameObject.name + " sounds after " + delay + " s");
        }
    }

    public class RectTransform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) : this()
        {
            Set(x, y, z);
        }

        public void Set(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
