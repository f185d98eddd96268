// Stand-in for the Unity engine: what GoogleMobileAdsImplement calls, and a clock (Time.Advance).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<Object> live = new();
        bool destroyed;

        protected Object() { live.Add(this); }

        // Unity's test for an object that still exists.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static Object FindObjectOfType(Type type) => live.Find(o => o && type.IsInstanceOfType(o));

        /// <summary>
        /// Empty here, while Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static void Destroy(Object obj)
        {
            // Takes effect at once, unlike Unity, which delays destruction until after the current
            // frame's update.
            obj.destroyed = true;
            if (obj is GameObject go) go.components.ForEach(c => c.destroyed = true);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            component.Call("Awake");
            Time.starting.Add(component);
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Time.Schedule(time, this, () => Call(methodName));

        public void StartCoroutine(string methodName, object value) => Step((IEnumerator)Call(methodName, value));

        void Step(IEnumerator routine)
        {
            // Any yield other than WaitForSeconds ends the routine here, where Unity would resume
            // it on the next frame.
            if (routine.MoveNext() && routine.Current is WaitForSeconds wait)
                Time.Schedule(wait.seconds, this, () => Step(routine));
        }

        internal object Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"[{Time.time:0.0}s] {message}");
    }

    public static class Time
    {
        public static float time { get; private set; }
        internal static readonly List<MonoBehaviour> starting = new();
        static readonly List<(float at, MonoBehaviour owner, Action run)> due = new();

        internal static void Schedule(float delay, MonoBehaviour owner, Action run) =>
            due.Insert(due.FindLastIndex(d => d.at <= time + delay) + 1, (time + delay, owner, run));

        // Starts the components added since the last call, then runs what falls due, in order.
        public static void Advance(float seconds)
        {
            var toStart = starting.ToArray();
            starting.Clear();
            foreach (var component in toStart)
                if (component) component.Call("Start");
            float end = time + seconds;
            while (due.Count > 0 && due[0].at <= end)
            {
                var (at, owner, run) = due[0];
                due.RemoveAt(0);
                time = at;
                if (owner) run();
            }
            time = end;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text { }
}
