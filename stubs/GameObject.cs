// Stand-in for Unity's GameObject: name, tag, active state, components and lookup by name; state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the Transform first in the component list and derives the active state through the
    /// parents. Lookups skip destroyed components. A MonoBehaviour added to an active scene object
    /// gets Awake at once, and objects made while a prefab builds stay out of the scene.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;      // made while a prefab builder runs: no messages, not in the scene
        internal bool keepOnLoad;   // DontDestroyOnLoad
        internal bool activeSelfValue = true;
        string tagValue = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Host.BuildingPrefab;
            Host.Register(this);
            Attach(new Transform());
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return tagValue; }
            // Any string is kept here, while Unity throws a UnityException for a tag that is not
            // defined in the project's tag list.
            set { tagValue = value; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelfValue && (parent is null || parent.gameObject.activeInHierarchy);
            }
        }

        // Obsolete in Unity; same as activeSelf / SetActive.
        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        /// <summary>
        /// In this stub, deactivating only stops coroutines, and activating only sends Awake to
        /// scripts that had not woken. Unity also sends OnDisable and OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            if (value)
            {
                if (activeInHierarchy)
                {
                    Host.WakeTree(this);
                }
            }
            else
            {
                Host.StopInactiveCoroutines();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(this, found, includeInactive);
            }
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            foreach (Component c in go.components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                if (includeInactive || child.gameObject.activeSelfValue)
                {
                    Collect(child.gameObject, found, includeInactive);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                return ReplaceTransform();
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb)
            {
                Host.Wake(mb);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            Host.Track(c);
        }

        // A RectTransform takes the place of the Transform, keeping parent, children and pose.
        internal RectTransform ReplaceTransform()
        {
            Transform old = transform;
            if (old is RectTransform existing)
            {
                return existing;
            }
            RectTransform rect = new RectTransform();
            rect.owner = this;
            rect.TakeOver(old);
            components[0] = rect;
            old.destroyed = true;
            return rect;
        }

        // Active objects only. "/A/B" starts from a root; "A/B" from any object named A.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = (rooted ? name.Substring(1) : name).Split('/');
            foreach (GameObject go in Host.SceneObjects())
            {
                if (go.name != parts[0] || (rooted && !(go.transform.parent is null)))
                {
                    continue;
                }
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && !(t is null); i++)
                {
                    t = t.Find(parts[i]);
                }
                if (!(t is null) && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
