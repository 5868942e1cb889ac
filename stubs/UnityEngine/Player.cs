// Stand-in for the Unity player loop: what a host calls to load the build scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
        }

        internal class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        private const double Slack = 1e-6;
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        internal static double now;
        internal static bool loading, enabling;
        private static int frame;

        /// <summary>
        /// False once Application.Quit is called.
        /// </summary>
        public static bool running { get; internal set; }

        /// <summary>
        /// Ends any earlier run, registers the scenes in build order and loads scene 0.
        /// </summary>
        public static void Start(params (string name, Action build)[] scenes)
        {
            SceneManager.Unload();
            SceneManager.scenes = scenes;
            Time.timeScale = 1f;
            now = 0;
            frame = 0;
            running = true;
            SceneManager.Load(0);
            StartAll();
        }

        /// <summary>
        /// One frame of the given length: Start, then the host's physics and input events, Update,
        /// coroutines and invokes on scaled time, OnGUI, and last a scene load that was asked for.
        /// </summary>
        public static void Frame(double seconds, Action events)
        {
            frame++;
            Time.deltaTime = (float)seconds * Time.timeScale;

            StartAll();
            Run(events);
            Each("Update");
            now += seconds * Time.timeScale;

            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (frame > routine.frame && now + Slack >= routine.until)
                {
                    Resume(routine);
                }
            }

            foreach (Repeat repeat in repeats.ToList())
            {
                while (repeats.Contains(repeat) && now + Slack >= repeat.next)
                {
                    repeat.next += repeat.rate;
                    repeat.owner.Call(repeat.method);
                }
            }

            Each("OnGUI");
            Input.EndFrame();

            if (SceneManager.pending >= 0)
            {
                SceneManager.Load(SceneManager.pending);
                StartAll();
            }
        }

        /// <summary>
        /// Start on each live behaviour that has not started, also on those that a Start enables.
        /// </summary>
        private static void StartAll()
        {
            List<Behaviour> starting;
            while (enabling && (starting = Live().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (Behaviour behaviour in starting.Where(b => b.live && !b.started))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }

            enabling = false;
        }

        internal static void Resume(Routine routine)
        {
            bool waiting = false;
            Run(() => waiting = routine.body.MoveNext());
            routines.Remove(routine);

            if (waiting)
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.until = now + (wait == null ? 0f : wait.seconds);
                routine.frame = frame;
                routines.Add(routine);
            }
        }

        /// <summary>
        /// Calls Awake, OnEnable and OnDisable below the transform where its state asks for them.
        /// </summary>
        internal static void Refresh(Transform top)
        {
            foreach (Behaviour behaviour in Objects(new[] { top }, true).SelectMany(g => g.components.OfType<Behaviour>()).ToList())
            {
                behaviour.Refresh();
            }
        }

        internal static void Clear()
        {
            routines.Clear();
            repeats.Clear();
        }

        /// <summary>
        /// Logs what a script throws and goes on, as Unity does.
        /// </summary>
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine("exception: " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }

        /// <summary>
        /// The objects below the tops in hierarchy order: all of them, or the active ones only.
        /// </summary>
        internal static List<GameObject> Objects(IEnumerable<Transform> tops, bool all)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform top in tops.ToList())
            {
                Collect(top, all, found);
            }

            return found;
        }

        private static void Collect(Transform transform, bool all, List<GameObject> found)
        {
            if (all || transform.gameObject.activeSelf)
            {
                found.Add(transform.gameObject);
                foreach (Transform child in transform.children)
                {
                    Collect(child, all, found);
                }
            }
        }

        private static List<Behaviour> Live()
        {
            return Objects(SceneManager.roots, false).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.live).ToList();
        }

        private static void Each(string methodName)
        {
            foreach (Behaviour behaviour in Live())
            {
                if (behaviour.live)
                {
                    behaviour.Call(methodName);
                }
            }
        }
    }
}
