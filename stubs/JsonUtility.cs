// Stand-in for Unity's JsonUtility: public and [SerializeField] fields only, through System.Text.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        // Missing keys keep the values the constructor gave; unknown keys are ignored.
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        // Compact; null strings, arrays and lists are written empty, as Unity does.
        public static string ToJson(object obj)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            info.Properties.Clear();
            Stack<Type> types = new Stack<Type>();
            for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType)
            {
                types.Push(t);
            }
            foreach (Type t in types)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Unlike Unity, the field's type is not checked, so Dictionary fields, nested
                    // collections and fields of classes without [Serializable] are written and
                    // read too.
                    if (!Host.Serialised(f))
                    {
                        continue;
                    }
                    FieldInfo field = f;
                    JsonPropertyInfo p = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                    p.Get = o => Empty(field.GetValue(o), field.FieldType);
                    p.Set = (o, v) => field.SetValue(o, v);
                    info.Properties.Add(p);
                }
            }
        }

        static object Empty(object value, Type type)
        {
            if (value != null)
            {
                return value;
            }
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }
    }
}
