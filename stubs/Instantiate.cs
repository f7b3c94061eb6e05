// Stand-in for Unity's Object.Instantiate: copies a hierarchy, every component and its serialised fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Host
    {
        const BindingFlags InstanceFields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("Instantiate was given null");
            }
            GameObject source = original as GameObject;
            if (source is null && original is Component component)
            {
                source = component.gameObject;
            }
            // Unity also instantiates other objects, such as ScriptableObjects; here anything that
            // is neither a GameObject nor a component throws.
            if (source is null)
            {
                throw new ArgumentException("Only GameObjects and components can be instantiated here.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> made = new List<Component>();
            GameObject copy = CopyTree(source, null, map, made);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map, 0);
                }
            }
            foreach (Component c in made)
            {
                if (c is MonoBehaviour mb)
                {
                    Wake(mb);
                }
            }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject to = new GameObject(from.name);
            to.tag = from.tag;
            to.activeSelfValue = from.activeSelfValue;
            map[from] = to;
            Transform fromTransform = from.transform;
            Transform toTransform = fromTransform is RectTransform ? to.ReplaceTransform() : to.transform;
            toTransform.Place(fromTransform, parent);
            map[fromTransform] = toTransform;
            foreach (Component c in from.components.ToArray())
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    to.Attach(n);
                    map[c] = n;
                    made.Add(n);
                }
            }
            foreach (Transform child in fromTransform.children)
            {
                CopyTree(child.gameObject, toTransform, map, made);
            }
            return to;
        }

        // Public or [SerializeField] instance fields, not [NonSerialized], of a type Unity would serialise.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (Serialised(f) && Copyable(f.FieldType))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
                    }
                }
            }
        }

        internal static bool Serialised(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly;
        }

        static bool Copyable(Type t)
        {
            // Any value type passes and is copied whole, so a struct without [Serializable] keeps
            // all its fields here, while Unity copies only serialisable structs.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                // Nested arrays and lists pass here, though Unity serialises no nested
                // collections.
                return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Copyable(t.GetGenericArguments()[0]);
            }
            if (!t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            // UnityEvents and their subclasses keep the fresh instance's listeners.
            for (Type b = t; b != null; b = b.BaseType)
            {
                // Unity copies a UnityEvent's persistent listeners to the clone; here none are
                // copied.
                if (b.Namespace == "UnityEngine.Events")
                {
                    return false;
                }
            }
            return true;
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value is null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (type.IsValueType || value is string)
            {
                return value;
            }
            if (value is Array array)
            {
                Type element = type.GetElementType();
                Array result = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(CopyValue(array.GetValue(i), element, map, depth), i);
                }
                return result;
            }
            if (value is IList list)
            {
                Type element = type.GetGenericArguments()[0];
                IList result = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    result.Add(CopyValue(item, element, map, depth));
                }
                return result;
            }
            if (depth >= 10)
            {
                return null;
            }
            // The copy keeps the value's runtime type, while Unity, without [SerializeReference],
            // rebuilds the field's declared type and drops a subclass's extra fields.
            Type actual = value.GetType();
            object made = actual.GetConstructor(InstanceFields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(actual, true)
                : RuntimeHelpers.GetUninitializedObject(actual);
            CopyFields(value, made, map, depth + 1);
            return made;
        }
    }
}
