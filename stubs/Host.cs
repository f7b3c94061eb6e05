// The host's control of the stand-in engine (object registry, scenes, prefabs, the frame loop, messages) and the stand-in for Unity's Time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>
        /// Host is the engine's driver. The host registers scenes and prefab builders, then calls
        /// Frame once per frame. Each Frame starts new scripts, runs the actions queued for it,
        /// takes one fixed step with physics, then runs Update, coroutines, Invoke calls and tick
        /// handlers. Deferred destroys and scene loads are carried out last. Destroyed objects are
        /// marked at once and dropped from the lists at the end of the frame, and Reset clears all
        /// state. Frame itself sends scripts only Start, FixedUpdate and Update, never LateUpdate,
        /// which Unity sends after Update.
        /// </summary>
        const double FrameTime = 0.02;
        const double Epsilon = 1e-5;

        internal static readonly List<GameObject> objects = new List<GameObject>();       // creation order, assets too
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // scene ones, creation order
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<MonoBehaviour> pendingWake = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        static List<Action> nextFrame = new List<Action>();
        static int sceneBuilding;
        static int prefabBuilding;
        static string pendingScene;
        static double fixedPile;
        internal static int frameCount;
        internal static double time; // scaled seconds since Reset

        internal static event Action<float> FrameTick;
        internal static event Action Resetting;

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double due;
            public int frame;
        }

        public static void Reset()
        {
            Resetting?.Invoke();
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            bodies.Clear();
            pendingWake.Clear();
            pendingDestroy.Clear();
            scenes.Clear();
            prefabBuilders.Clear();
            prefabs.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            nextFrame = new List<Action>();
            sceneBuilding = 0;
            prefabBuilding = 0;
            pendingScene = null;
            fixedPile = 0;
            frameCount = 0;
            time = 0;
            Time.timeScale = 1;
            Time.deltaTime = (float)FrameTime;
            Input.Clear();
            Physics2D.Clear();
            PlayerPrefs.Forget();
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabBuilders[path] = build;
            prefabs.Remove(path);
        }

        // Now: destroy every root not kept by DontDestroyOnLoad, then build the scene and wake what it made.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                NoSuchScene(name);
                return;
            }
            foreach (GameObject root in Roots)
            {
                if (!root.keepOnLoad)
                {
                    DestroyNow(root);
                }
            }
            sceneBuilding++;
            try
            {
                build();
            }
            finally
            {
                sceneBuilding--;
            }
            MonoBehaviour[] wake = pendingWake.ToArray();
            pendingWake.Clear();
            foreach (MonoBehaviour mb in wake)
            {
                Wake(mb);
            }
        }

        public static void SetTouch(Vector3 screenPosition, TouchPhase phase)
        {
            Input.Set(screenPosition, phase);
        }

        public static IEnumerable<GameObject> Roots
        {
            get
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in objects)
                {
                    if (!go.isAsset && !go.destroyed && go.transform.parent is null)
                    {
                        roots.Add(go);
                    }
                }
                return roots;
            }
        }

        // One frame of 0.02 s unscaled time.
        public static void Frame()
        {
            frameCount++;
            float scaled = (float)FrameTime * Time.timeScale;
            time += FrameTime * Time.timeScale;
            Time.deltaTime = scaled;
            Input.NextFrame();
            foreach (AsyncOperation op in loads)
            {
                if (frameCount > op.frame)
                {
                    op.progress = 0.9f;
                }
            }

            // Repeated until a pass starts nothing: what a Start creates gets its own Start before
            // this frame's Update, as in Unity.
            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.awoken && !mb.started && Live(mb))
                    {
                        mb.started = true;
                        startedAny = true;
                        Send(mb, "Start", null);
                    }
                }
            }

            List<Action> actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (Action action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    LogException(e);
                }
            }

            fixedPile += FrameTime * Time.timeScale;
            // At most one FixedUpdate runs per frame. Unity instead runs as many fixed steps as
            // the elapsed time needs, so here, with a timeScale above 1, the surplus only piles
            // up. With timeScale 0.5, fixedPile gains 0.01 per frame and reaches 0.02 every second
            // frame, so FixedUpdate runs every other frame.
            if (fixedPile >= FrameTime - Epsilon)
            {
                fixedPile -= FrameTime;
                Time.deltaTime = (float)FrameTime;
                SendAll("FixedUpdate");
                Physics2D.Step((float)FrameTime);
                Time.deltaTime = scaled;
            }

            SendAll("Update");
            RunCoroutines();
            RunInvokes();
            if (FrameTick != null)
            {
                foreach (Action<float> tick in FrameTick.GetInvocationList())
                {
                    try
                    {
                        tick(scaled);
                    }
                    catch (Exception e)
                    {
                        LogException(e);
                    }
                }
            }

            Object[] doomed = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object o in doomed)
            {
                DestroyNow(o);
            }
            Prune();

            string scene = pendingScene;
            pendingScene = null;
            if (scene != null)
            {
                LoadScene(scene);
            }
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadScene(op.scene);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
        }

        internal static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        internal static void LogException(Exception e)
        {
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        // ---- registry ----

        internal static bool BuildingPrefab
        {
            get { return prefabBuilding > 0; }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Track(Component c)
        {
            if (c.gameObject.isAsset)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (sceneBuilding > 0)
                {
                    pendingWake.Add(mb);
                }
            }
            if (c is Collider2D collider)
            {
                colliders.Add(collider);
            }
            if (c is Rigidbody2D body)
            {
                bodies.Add(body);
            }
        }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (!go.isAsset && !go.destroyed)
                {
                    found.Add(go);
                }
            }
            return found;
        }

        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject built) && built != null)
            {
                return built;
            }
            if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build))
            {
                return null;
            }
            prefabBuilding++;
            try
            {
                built = build();
            }
            finally
            {
                prefabBuilding--;
            }
            prefabs[path] = built;
            return built;
        }

        static void NoSuchScene(string name)
        {
            Console.Error.WriteLine("no scene named '" + name + "' is registered with the host");
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                NoSuchScene(name);
                return;
            }
            pendingScene = name;
        }

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                NoSuchScene(name);
                return null;
            }
            AsyncOperation op = new AsyncOperation { scene = name, frame = frameCount };
            loads.Add(op);
            return op;
        }

        // ---- messages ----

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.gameObject.activeInHierarchy;
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && Live(mb))
                {
                    Send(mb, message, null);
                }
            }
        }

        // OnTriggerEnter2D(other) to every script on the object.
        internal static void SendTrigger(GameObject go, Collider2D other)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !go.isAsset && Live(mb))
                {
                    Send(mb, "OnTriggerEnter2D", other);
                }
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (sceneBuilding > 0 || mb.awoken || mb.destroyed || mb.gameObject.isAsset || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            mb.awoken = true;
            Send(mb, "Awake", null);
        }

        // Wakes what had not woken in an object that just became active.
        internal static void WakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Wake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    WakeTree(child.gameObject);
                }
            }
        }

        static void Send(MonoBehaviour mb, string message, Collider2D arg)
        {
            MethodInfo method = Message(mb.GetType(), message);
            if (method != null)
            {
                Call(mb, method, method.GetParameters().Length == 0 ? null : new object[] { arg });
            }
        }

        static void Call(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                object result = method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (result is System.Collections.IEnumerator routine)
                {
                    StartCoroutine(mb, routine);
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        // A method by name on the class or its bases, private too, with no parameter or (messages) one.
        static MethodInfo Message(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            messageCache[(type, name)] = found;
            return found;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string methodName, float delay)
        {
            MethodInfo method = Message(mb.GetType(), methodName);
            if (method == null || method.GetParameters().Length != 0)
            {
                Console.Error.WriteLine("Invoke: " + mb.GetType().Name + " has no method " + methodName + " without parameters");
                return;
            }
            invokes.Add(new Invocation { owner = mb, method = method, due = time + delay, frame = frameCount });
        }

        static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.owner.destroyed)
                {
                    invokes.Remove(invocation);
                }
                else if (frameCount > invocation.frame && time + Epsilon >= invocation.due)
                {
                    invokes.Remove(invocation);
                    Call(invocation.owner, invocation.method, null);
                }
            }
        }

        // ---- Destroy ----

        internal static void DestroyLater(Object o)
        {
            if (!pendingDestroy.Contains(o))
            {
                pendingDestroy.Add(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                Transform parent = go.transform.parent;
                if (!(parent is null))
                {
                    parent.children.Remove(go.transform);
                }
                DestroyTree(go);
            }
            else if (o is Transform)
            {
                Console.Error.WriteLine("a Transform is not destroyed on its own; destroy its GameObject");
            }
            else
            {
                o.destroyed = true;
                if (o is Component c && !(c.gameObject is null))
                {
                    c.gameObject.components.Remove(c);
                }
            }
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                DestroyTree(child.gameObject);
            }
        }

        static void Prune()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(o => o.destroyed);
            colliders.RemoveAll(o => o.destroyed);
            bodies.RemoveAll(o => o.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unity measures deltaTime from real frame time. In this stub, Frame sets it to a fixed
        /// 0.02 s times timeScale, and to 0.02 during FixedUpdate.
        /// </summary>
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }
}
