// A plain stand-in for the Unity engine: script components, their invokes and routines, and time.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly List<(float due, string method)> invokes = new List<(float, string)>();
        readonly List<(float due, IEnumerator routine)> routines = new List<(float, IEnumerator)>();

        // Awake, Start, Update and invoked methods are found by name, private ones too.
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add((Engine.time + time, methodName));
        }

        // Runs the routine at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                var wait = routine.Current as WaitForSeconds;
                routines.Add((Engine.time + (wait == null ? 0 : wait.seconds), routine));
            }
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal void RunDue()
        {
            foreach (var invoke in invokes.FindAll(i => i.due <= Engine.time))
            {
                invokes.Remove(invoke);
                Call(invoke.method);
            }
            foreach (var routine in routines.FindAll(r => r.due <= Engine.time))
            {
                if (routines.Remove(routine))
                {
                    StartCoroutine(routine.routine);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        // The length in seconds of the frame that is running.
        public static float deltaTime { get; internal set; }
    }
}
