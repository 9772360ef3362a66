// Stand-in for Unity: Object, ScriptableObject and the serializer's part (serialized fields never left null,
// deep copies on Instantiate, and Serializer.Set/Get for a host that sets fields as Unity's loader would).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.Clone(copies);
            copy.transform.Attach(parent);
            foreach (var (from, to) in copies)
                if (from is Component && from is not Transform)
                    Serializer.CopyFields(from, to, copies);
            if (copy.activeInHierarchy)
                copy.Propagate(true);
            return (T)copies[original];
        }

        /// <summary>
        /// Destruction takes effect at once in this stub: the object is detached, its tree torn
        /// down and it tests as false straight away, whereas Unity delays the actual destruction
        /// until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                if (gameObject.activeInHierarchy)
                    gameObject.Propagate(false);
                gameObject.transform.Attach(null);
                gameObject.DestroyTree();
            }
            obj.destroyed = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T { name = "" };
            Serializer.Init(instance);
            return instance;
        }
    }

    public static class Serializer
    {
        public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

        public static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

        private static FieldInfo Field(object target, string name) => Fields(target.GetType()).First(field => field.Name == name);

        // Public or [SerializeField] instance fields, of the type and its bases.
        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null && type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        yield return field;
        }

        /// <summary>
        /// Only List&lt;&gt; and [Serializable] classes count here, so array fields are neither
        /// filled when null nor deep-copied on Instantiate, whereas Unity serializes arrays the
        /// same way as lists.
        /// </summary>
        private static bool IsSerializedClass(Type type) =>
            type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)
            || type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly;

        private static object Create(Type type) =>
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);

        internal static void Init(object target)
        {
            foreach (FieldInfo field in Fields(target.GetType()))
            {
                if (field.GetValue(target) != null || !IsSerializedClass(field.FieldType))
                    continue;
                object value = Create(field.FieldType);
                Init(value);
                field.SetValue(target, value);
            }
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo field in Fields(from.GetType()))
                field.SetValue(to, Copy(field.GetValue(from), copies));
            Init(to);
        }

        // An object inside the copied tree becomes its copy; lists and [Serializable] objects are copied, not shared.
        private static object Copy(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj)
                return copies.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value == null || !IsSerializedClass(value.GetType()))
                return value;
            object result = Create(value.GetType());
            if (value is IList list)
                foreach (object item in list)
                    ((IList)result).Add(Copy(item, copies));
            else
                CopyFields(value, result, copies);
            return result;
        }
    }
}
