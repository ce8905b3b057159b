// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// Serialization: which fields Unity saves, and their copy for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        private const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>The fields Unity saves: public or [SerializeField], not static, readonly,
        /// [NonSerialized] or of a type it cannot save (delegates, dictionaries...).</summary>
        internal static List<FieldInfo> SavedFields(Type type)
        {
            List<FieldInfo> list;
            if (s_fields.TryGetValue(type, out list))
            {
                return list;
            }
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(kFields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized)
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    if (!IsSavedType(f.FieldType))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            s_fields[type] = list;
            return list;
        }

        internal static bool IsSavedType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                // Unity saves no array or list whose elements are themselves arrays or lists, but
                // this check accepts them.
                return t.GetArrayRank() == 1 && IsSavedType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSavedType(t.GetGenericArguments()[0]);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType)
            {
                return false;
            }
            // Any value type counts as saved here, while Unity saves a struct of the game's own
            // only when it is marked Serializable.
            if (t.IsValueType)
            {
                return true;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            CopyFields(from, to, map, 0);
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SavedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null plain object stays null in this copy; Unity keeps no null in a serialized
            // field of a plain class and puts a new object there instead.
            if (value == null)
            {
                return null;
            }
            Object obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType)
            {
                return value;
            }
            if (depth >= 7)
            {
                return null;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; ++i)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            object plain = NewPlain(t);
            CopyFields(value, plain, map, depth + 1);
            return plain;
        }

        internal static object NewPlain(Type t)
        {
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
