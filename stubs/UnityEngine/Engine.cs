// A stand-in for the Unity engine, not the engine: the scene, the frame loop and scene loading,
// driven by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The live objects of the scene, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The host's scene builders, by scene name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pending;
        static double time;
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Builds the named scene in place of the current one, then wakes every script.</summary>
        public static void Load(string name)
        {
            objects.Clear();
            coroutines.Clear();
            overlaps.Clear();
            scene = name;
            scenes[name]();
            foreach (MonoBehaviour s in All<MonoBehaviour>()) s.Send("Awake");
        }

        /// <summary>One frame: physics, Start then Update of enabled scripts, coroutines, a pending scene load.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Physics();
            List<MonoBehaviour> scripts = All<MonoBehaviour>();
            foreach (MonoBehaviour s in scripts)
            {
                if (s.enabled && !s.started && Live(s))
                {
                    s.started = true;
                    s.Send("Start");
                }
            }
            foreach (MonoBehaviour s in scripts)
                if (s.enabled && s.started && Live(s)) s.Send("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && time + 1e-6 >= c.resumeAt) Resume(c);
            Input.buttonsDown.Clear();
            if (pending != null)
            {
                string next = pending;
                pending = null;
                Load(next);
            }
        }

        /// <summary>A mouse click on the object: OnMouseDown of each of its scripts, disabled ones too.</summary>
        public static void Click(GameObject g)
        {
            Send(g, "OnMouseDown");
        }

        static void Send(GameObject g, string message, params object[] args)
        {
            foreach (Component c in g.components.ToArray()) (c as MonoBehaviour)?.Send(message, args);
        }

        /// <summary>Whether the component's object is in the scene.</summary>
        internal static bool Live(Component c)
        {
            return objects.Contains(c.gameObject);
        }

        /// <summary>The components of type T on live objects.</summary>
        public static List<T> All<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject g in objects)
                foreach (Component c in g.components)
                    if (c is T t) found.Add(t);
            return found;
        }

        internal static void Resume(Coroutine c)
        {
            bool more = false;
            if (!Live(c.owner)) { coroutines.Remove(c); return; }
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.Log(e); }
            if (!more) { coroutines.Remove(c); return; }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = time + (wait == null ? 0 : wait.seconds);
        }

        static void Physics()
        {
            List<Collider2D> colliders = All<Collider2D>();
            foreach (Rigidbody2D body in All<Rigidbody2D>()) body.Step(colliders);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.IsTouching(b)) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    now.Add((a, b));
                    if (overlaps.Contains((a, b))) continue;
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            overlaps = now;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Says so, and swaps the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("[scene] loads " + sceneName);
            Engine.pending = sceneName;
        }
    }
}
