// Stand-in for the Unity engine: the frame loop, time, input, coroutines and trigger messages,
// with the few calls a host needs to build scenes, press buttons and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneToLoad;
        internal static double now;
        static int frame;

        /// <summary>Where the lines a player would see or hear go, each with the game time.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static bool HasQuit { get; internal set; }

        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects; }
        }

        /// <summary>Starts the clock anew and loads the scene at once.</summary>
        public static void Begin(string scene)
        {
            now = 0;
            frame = 0;
            HasQuit = false;
            Input.down.Clear();
            Cursor.mode = CursorLockMode.None;
            Load(scene);
        }

        /// <summary>Takes an object out of the scene, as a prefab that is only instantiated.</summary>
        public static void MakeAsset(GameObject prefab)
        {
            objects.Remove(prefab);
        }

        /// <summary>The button or key is down in the next frame only.</summary>
        public static void Press(string buttonOrKey)
        {
            Input.down.Add(buttonOrKey);
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            StartNew();
            Triggers();
            foreach (Behaviour b in Live<Behaviour>())
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update", null);
                }
            }
            Coroutines();
            foreach (Object o in doomed.ToArray())
            {
                DestroyNow(o);
            }
            doomed.Clear();
            Input.down.Clear();
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
            }
        }

        internal static void Print(string line)
        {
            Output(string.Format("[{0:0.00}] {1}", Time.time, line));
        }

        static void Load(string scene)
        {
            sceneToLoad = null;
            foreach (GameObject o in objects.ToArray())
            {
                DestroyNow(o);
            }
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            Print("scene " + scene + " loaded");
            SceneManager.builders[scene]();
        }

        // The components of that kind on active objects.
        internal static T[] Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        // Awake for every new component on an active object, then Start for the enabled ones.
        static void StartNew()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (Behaviour b in Live<Behaviour>().Where(b => !b.awoken))
                {
                    b.awoken = again = true;
                    Call(b, "Awake", null);
                }
                foreach (Behaviour b in Live<Behaviour>().Where(b => !b.started && b.enabled))
                {
                    b.started = again = true;
                    Call(b, "Start", null);
                }
            }
        }

        // Enter once when two colliders come to overlap, Stay while they do, Exit when they part.
        static void Triggers()
        {
            Collider[] all = Live<Collider>().OrderBy(c => c.id).ToArray();
            HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Unlike Unity, no Rigidbody is needed here. Any pair with at least one
                    // trigger whose spheres overlap gets the messages.
                    if ((a.isTrigger || b.isTrigger) &&
                        Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                    {
                        current.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !current.Contains(p)).ToArray())
            {
                if (a != null && b != null && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Send(a, b, "OnTriggerExit");
                }
            }
            foreach ((Collider a, Collider b) in current)
            {
                Send(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            touching = current;
        }

        static void Send(Collider a, Collider b, string message)
        {
            Message(a.gameObject, message, b);
            Message(b.gameObject, message, a);
        }

        // Calls the method of that name on every MonoBehaviour of the object; false when none
        // has it.
        internal static bool Message(GameObject target, string name, object value)
        {
            bool received = false;
            foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToArray())
            {
                received |= Call(mb, name, value);
            }
            return received;
        }

        // Calls the method of that name, public or not, as Unity does; an exception is printed
        // and the frame goes on.
        internal static bool Call(Behaviour target, string name, object value)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r))
            {
                routines.Add(r);
            }
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                return false;
            }
            r.frame = frame + 1;
            // Unity runs a yielded coroutine to its end and honours other yield instructions; here
            // any value other than WaitForSeconds just waits one frame.
            r.due = r.body.Current is WaitForSeconds w ? now + w.seconds - 1e-6 : 0;
            return true;
        }

        // A coroutine ends with its owner or when its object goes inactive.
        static void Coroutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (frame >= r.frame && now >= r.due && !Step(r))
                {
                    routines.Remove(r);
                }
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)o;
            foreach (Transform child in g.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            g.transform.parent = null;
            g.components.ForEach(k => k.destroyed = true);
            objects.Remove(g);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)Engine.now; }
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

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape exists here; Unity's KeyCode lists every key.
        /// </summary>
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<string> down = new HashSet<string>();

        /// <summary>
        /// Unity throws for a button name missing from its input settings. Here any name is
        /// accepted and is down only in the frame after Engine.Press.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key.ToString());
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        internal static CursorLockMode mode;

        public static CursorLockMode lockState
        {
            get { return mode; }
            set
            {
                if (mode != value)
                {
                    Engine.Print("cursor " + value);
                }
                mode = value;
            }
        }
    }

    public static class Application
    {
        // Ends the host's run.
        public static void Quit()
        {
            Engine.Print("quit");
            Engine.HasQuit = true;
        }
    }
}
