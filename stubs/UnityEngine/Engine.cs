// Stand-in for the Unity engine: the player loop (Awake, Start, Update, invokes, coroutines,
// trigger overlaps) and Frames, the stand-in's own handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own: runs frames of 1/30 s and empties the scene between runs.
    /// </summary>
    public static class Frames
    {
        public const float FrameTime = 1f / 30f;

        public static void Run(float seconds)
        {
            int count = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < count; i++)
            {
                Engine.Frame();
            }
        }

        public static void Clear()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Object.Destroy(go);
            }
            Engine.objects.Clear();
            Engine.invokes.Clear();
            Engine.coroutines.Clear();
            Engine.touching.Clear();
            Engine.time = 0;
            Engine.frameCount = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Input.mousePosition = Vector3.zero;
            Application.hasQuit = false;
            PlayerPrefs.Reload();
        }
    }

    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static double time;
        internal static int frameCount;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m != null && m.GetParameters().Length == args.Length)
            {
                try
                {
                    m.Invoke(c, args);
                }
                catch (TargetInvocationException e)
                {
                    // As the engine's console does: the error is logged and the frame goes on.
                    Debug.Log(e.InnerException);
                }
            }
        }

        static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            all.Add(root);
            for (int i = 0; i < all.Count; i++)
            {
                foreach (Transform child in all[i].transform.children)
                {
                    all.Add(child.gameObject);
                }
            }
            return all;
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.awoken && !mb.destroyed)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        /// <summary>Awakes every script that has just become active in the hierarchy.</summary>
        internal static void Wake(GameObject root)
        {
            if (!root.activeInHierarchy)
            {
                return;
            }
            foreach (GameObject go in Tree(root))
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        Awake(c);
                    }
                }
            }
        }

        internal static void DestroyTree(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                objects.Remove(go);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string method, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, method = method, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool running;
            try
            {
                running = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                running = false;
            }
            if (!running || c.stopped || c.owner.destroyed)
            {
                c.stopped = true;
                coroutines.Remove(c);
                return;
            }
            // Any yield other than WaitForSeconds waits one frame here; Unity waits for a yielded
            // coroutine or nested enumerator to finish.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.frame = frameCount + 1;
            c.resumeAt = wait != null ? time + wait.seconds : 0;
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.enabled)
                        {
                            all.Add(mb);
                        }
                    }
                }
            }
            return all;
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void Frame()
        {
            frameCount++;
            Time.deltaTime = Frames.FrameTime * Time.timeScale;
            time += Time.deltaTime;

            foreach (MonoBehaviour mb in Scripts())
            {
                if (!mb.started && mb.awoken && Live(mb))
                {
                    mb.started = true;
                    // A Start that returns IEnumerator is only called here and its result is
                    // dropped, so its body never runs; Unity runs such a Start as a coroutine.
                    Call(mb, "Start");
                }
            }
            if (Time.timeScale > 0f)
            {
                // Overlaps are checked once per frame, for any two enabled box colliders; Unity
                // steps physics on a fixed timestep and reports triggers only where one collider
                // is a trigger and a Rigidbody2D is involved.
                Physics();
            }
            foreach (MonoBehaviour mb in Scripts())
            {
                if (mb.started && Live(mb))
                {
                    Call(mb, "Update");
                }
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (invokes.Contains(i) && !i.owner.destroyed && time >= i.due - 1e-6)
                {
                    if (i.repeat >= 0f)
                    {
                        i.due += Math.Max(i.repeat, Frames.FrameTime);
                    }
                    else
                    {
                        invokes.Remove(i);
                    }
                    Call(i.owner, i.method);
                }
            }
            invokes.RemoveAll(i => i.owner.destroyed);
            foreach (Coroutine c in coroutines.ToArray())
            {
                // Coroutines end here only when stopped or when their owner is destroyed; Unity
                // also ends them when the owner's object is deactivated.
                if (c.stopped || c.owner.destroyed)
                {
                    coroutines.Remove(c);
                }
                else if (c.frame <= frameCount && time >= c.resumeAt - 1e-6)
                {
                    Step(c);
                }
            }
        }

        static void Physics()
        {
            List<BoxCollider2D> colliders = new List<BoxCollider2D>();
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        BoxCollider2D box = c as BoxCollider2D;
                        if (box != null && box.enabled)
                        {
                            colliders.Add(box);
                        }
                    }
                }
            }
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
            List<(BoxCollider2D, BoxCollider2D)> exited = new List<(BoxCollider2D, BoxCollider2D)>();
            foreach (var pair in now)
            {
                if (!touching.Contains(pair))
                {
                    entered.Add(pair);
                }
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair))
                {
                    exited.Add(pair);
                }
            }
            touching = now;
            foreach (var pair in entered)
            {
                Trigger(pair.Item1, pair.Item2, "OnTriggerEnter2D");
            }
            foreach (var pair in exited)
            {
                Trigger(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
        }

        static void Trigger(BoxCollider2D a, BoxCollider2D b, string message)
        {
            Send(a, b, message);
            Send(b, a, message);
        }

        static void Send(BoxCollider2D to, BoxCollider2D other, string message)
        {
            if (to.destroyed || other.destroyed)
            {
                return;
            }
            foreach (Component c in to.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    Call(c, message, other);
                }
            }
        }
    }
}
