// Stand-in for the Unity engine's API (UnityEngine): Object.Instantiate's copy rules (the engine's
// serialization), done by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies serialized fields (public or [SerializeField], not static, const, readonly or
    /// [NonSerialized]); references into the copied hierarchy point at the copies, lists, arrays
    /// and [Serializable] classes are copied, other fields keep the new instance's initial values.
    /// </summary>
    internal static class ObjectCopier
    {
        private const int MaxDepth = 10;
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, bool> s_plain = new Dictionary<Type, bool>();

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                (copy as ScriptableObject)?.SendCreated();
                return (T)copy;
            }
            GameObject root = CopyHierarchy(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            root.SendActivationIfActive();
            return (T)map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[source] = copy;
            map[from] = to;
            foreach (Component component in source._components)
            {
                if (!(component is Transform))
                {
                    map[component] = copy.AddComponentSilently(component.GetType());
                }
            }
            for (int i = 0; i < from.childCount; i++)
            {
                CopyHierarchy(from.GetChild(i).gameObject, map).transform.SetParentSilently(to);
            }
            return copy;
        }

        private static FieldInfo[] SerializedFields(Type type)
        {
            if (!s_fields.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(flags))
                    {
                        if (!field.IsInitOnly && !field.IsLiteral && !field.IsDefined(typeof(NonSerializedAttribute), false)
                            && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                            && IsSerializable(field.FieldType))
                        {
                            list.Add(field);
                        }
                    }
                }
                fields = list.ToArray();
                s_fields[type] = fields;
            }
            return fields;
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            // Jagged arrays and nested lists, such as int[][] or List<List<int>>, pass this check,
            // though Unity's serializer does not copy them.
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(type.GetGenericArguments()[0]);
            }
            // Any struct counts here, while Unity's serializer takes a custom struct only when it
            // is marked [Serializable].
            if (type.IsValueType)
            {
                return true;
            }
            return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)
                && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type);
        }

        /// <summary>Primitives, enums, strings and structs of them: assigned as they are.</summary>
        private static bool IsPlain(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            {
                return true;
            }
            if (!type.IsValueType)
            {
                return false;
            }
            if (!s_plain.TryGetValue(type, out bool plain))
            {
                s_plain[type] = true;
                plain = true;
                foreach (FieldInfo field in SerializedFields(type))
                {
                    plain &= IsPlain(field.FieldType);
                }
                s_plain[type] = plain;
            }
            return plain;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo field in SerializedFields(from.GetType()))
            {
                field.SetValue(to, CopyValue(field.GetValue(from), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null in the copy; Unity's serializer turns a null field of a
            // [Serializable] class type into a new default instance.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            Type type = value.GetType();
            if (IsPlain(type))
            {
                return value;
            }
            if (value is Array array)
            {
                if (IsPlain(type.GetElementType()))
                {
                    return array.Clone();
                }
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (type.IsValueType)
            {
                // A fresh box; fields holding references are copied by the same rules.
                object copy = value;
                CopyFields(value, copy, map, depth);
                return copy;
            }
            if (depth >= MaxDepth || !IsSerializable(type))
            {
                return null;
            }
            // The copy takes the value's runtime type, so a subclass instance keeps its subclass;
            // Unity's serializer builds the field's declared type instead, dropping the subclass.
            object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }
    }
}
