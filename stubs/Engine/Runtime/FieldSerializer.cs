// Stand-in for the Unity engine's field serialization rules, used by Instantiate and Resources (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class FieldSerializer
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// In this stub, nested plain serializable classes are cut off at this depth and become
        /// null or a default struct. Unity's serializer allows a depth of 10.
        /// </summary>
        const int MaxDepth = 7;

        static readonly Dictionary<Type, FieldInfo[]> serializedCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> serializableCache = new Dictionary<Type, bool>();

        internal static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        // Public fields and [SerializeField] non-public fields, from the type up to the engine's own base classes.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            lock (serializedCache)
            {
                if (serializedCache.TryGetValue(type, out fields))
                    return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (IsSerializedField(f))
                        list.Add(f);
                }
            }
            fields = list.ToArray();
            lock (serializedCache)
                serializedCache[type] = fields;
            return fields;
        }

        static bool IsEngineBase(Type t)
        {
            return t.Assembly == EngineAssembly && typeof(Object).IsAssignableFrom(t);
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            if (f.IsPublic)
                return true;
            foreach (CustomAttributeData a in f.CustomAttributes)
            {
                string n = a.AttributeType.Name;
                if (n == "SerializeField" || n == "SerializeFieldAttribute")
                    return true;
            }
            return false;
        }

        static bool IsBcl(Type t)
        {
            return t.Assembly == typeof(object).Assembly || (t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.")));
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static Type ElementType(Type t)
        {
            if (t.IsArray)
                return t.GetElementType();
            if (IsList(t))
                return t.GetGenericArguments()[0];
            return null;
        }

        internal static bool IsSerializable(Type t)
        {
            bool result;
            lock (serializableCache)
            {
                if (serializableCache.TryGetValue(t, out result))
                    return result;
            }
            result = ComputeSerializable(t);
            lock (serializableCache)
                serializableCache[t] = result;
            return result;
        }

        static bool ComputeSerializable(Type t)
        {
            if (typeof(Object).IsAssignableFrom(t))
                return true;
            if (t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(decimal))
                return true;
            if (t.IsPointer || t.IsByRef || typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract)
                return false;
            if ((t.IsArray && t.GetArrayRank() == 1) || IsList(t))
            {
                Type e = ElementType(t);
                return !e.IsArray && !IsList(e) && IsSerializable(e);
            }
            if (t.IsArray)
                return false;
            if (t.IsValueType && t.Assembly == EngineAssembly)
                return true;
            if (IsBcl(t) || t.IsGenericTypeDefinition)
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object NewInstance(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // Copies a serialized value the way a serialize/deserialize round trip would, remapping engine objects through map.
        internal static object CopyValue(object value, Type type, IDictionary<Object, Object> map, int depth, out bool skip)
        {
            skip = false;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object o = value as Object;
                if (ReferenceEquals(o, null))
                    return null;
                Object mapped;
                if (map != null && map.TryGetValue(o, out mapped))
                    return mapped;
                return o;
            }
            if (type == typeof(string))
                return value ?? "";
            if (type.IsPrimitive || type.IsEnum || type == typeof(decimal))
                return value;
            if (!IsSerializable(type))
            {
                skip = true;
                return null;
            }
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                IList source = value as IList;
                Array array = Array.CreateInstance(e, source == null ? 0 : source.Count);
                for (int i = 0; source != null && i < source.Count; i++)
                {
                    bool s;
                    object item = CopyValue(source[i], e, map, depth + 1, out s);
                    if (!s)
                        array.SetValue(item, i);
                }
                return array;
            }
            if (IsList(type))
            {
                Type e = ElementType(type);
                IList source = value as IList;
                IList list = (IList)Activator.CreateInstance(type);
                for (int i = 0; source != null && i < source.Count; i++)
                {
                    bool s;
                    object item = CopyValue(source[i], e, map, depth + 1, out s);
                    list.Add(s ? null : item);
                }
                return list;
            }
            if (type.IsValueType && type.Assembly == EngineAssembly)
                return value;
            if (depth >= MaxDepth)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            object copy = NewInstance(type);
            foreach (FieldInfo f in SerializedFields(type))
            {
                if (value == null)
                {
                    if (!f.FieldType.IsValueType && f.GetValue(copy) == null)
                    {
                        bool s;
                        object v = CopyValue(null, f.FieldType, map, depth + 1, out s);
                        if (!s)
                            f.SetValue(copy, v);
                    }
                }
                else
                {
                    bool s;
                    object v = CopyValue(f.GetValue(value), f.FieldType, map, depth + 1, out s);
                    if (!s)
                        f.SetValue(copy, v);
                }
            }
            return copy;
        }

        // Copies every serialized field of source onto target.
        internal static void CopyFields(object source, object target, Type type, IDictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                bool skip;
                object v = CopyValue(f.GetValue(source), f.FieldType, map, 0, out skip);
                if (!skip)
                    f.SetValue(target, v);
            }
        }

        // Copies every field the engine's own component types declare (their state stands for native data).
        internal static void CopyEngineFields(object source, object target, Type type, IDictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineLevel = t.Assembly == EngineAssembly;
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsStatic || f.IsLiteral)
                        continue;
                    if (engineLevel)
                    {
                        if (!f.IsInitOnly)
                            f.SetValue(target, CopyLoose(f.GetValue(source), map));
                    }
                    else if (IsSerializedField(f))
                    {
                        bool skip;
                        object v = CopyValue(f.GetValue(source), f.FieldType, map, 0, out skip);
                        if (!skip)
                            f.SetValue(target, v);
                    }
                }
            }
        }

        static object CopyLoose(object value, IDictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value == null)
                return null;
            Type t = value.GetType();
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    copy.SetValue(CopyLoose(source.GetValue(i), map), i);
                return copy;
            }
            if (IsList(t))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in source)
                    copy.Add(CopyLoose(item, map));
                return copy;
            }
            return value;
        }

        // After deserialization Unity never leaves a serialized string, list, array or serializable class null.
        internal static void Normalize(object target, Type type, int depth)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                Type ft = f.FieldType;
                if (ft.IsValueType || typeof(Object).IsAssignableFrom(ft) || f.GetValue(target) != null)
                    continue;
                bool skip;
                object v = CopyValue(null, ft, null, depth, out skip);
                if (!skip && v != null)
                    f.SetValue(target, v);
            }
        }
    }
}
