// Stand-in for Unity's UnityEngine.Object: identity, name, null-equality once destroyed, Destroy and Instantiate.
using System;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = Interlocked.Increment(ref lastId);
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            internal set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        public int GetInstanceID()
        {
            return id;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return id;
        }

        // Acts at the end of the frame, on the whole subtree of a GameObject.
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Host.DestroyLater(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
            {
                Host.DestroyNow(obj);
            }
        }

        // Marks the root of the object's hierarchy to survive scene changes.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component c)
            {
                go = c.gameObject;
            }
            if (go is null)
            {
                return;
            }
            // Unity applies DontDestroyOnLoad only to root objects and warns for a child, while
            // here a call on a child keeps its whole root hierarchy.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Host.Instantiate(original, position, rotation);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
