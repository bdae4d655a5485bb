// A plain stand-in for the Unity engine: its loop, which keeps each scene's layout under its name
// and runs one frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static float time;
        public static string scene;
        static string pending;
        static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        public static void AddScene(string name, Action layout)
        {
            layouts[name] = layout;
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
        }

        internal static void Load(string name)
        {
            pending = name;
        }

        // A pending scene load, then Start, Update, and the invokes and routines that are due.
        public static void RunFrame(float deltaTime)
        {
            time += deltaTime;
            Time.deltaTime = deltaTime;
            if (pending != null)
            {
                behaviours.Clear();
                scene = pending;
                pending = null;
                layouts[scene]();
            }
            var running = behaviours.FindAll(b => b.gameObject.activeSelf);
            foreach (var behaviour in running)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (var behaviour in running)
            {
                behaviour.Call("Update");
            }
            foreach (var behaviour in behaviours.ToArray())
            {
                behaviour.RunDue();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // From the next frame the named scene stands in place of the current one.
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }
    }
}
