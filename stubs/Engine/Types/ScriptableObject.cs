// Stand-in for UnityEngine.ScriptableObject (Unity engine).
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A data asset of script-defined fields. CreateInstance calls its Awake and OnEnable, as Unity does.</summary>
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (!typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogWarning("Instance of " + type.Name + " couldn't be created because it is not a non-abstract ScriptableObject.");
                return null;
            }
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            CallMessage(instance, "Awake");
            CallMessage(instance, "OnEnable");
            return instance;
        }

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(className, false);
                if (type != null) return CreateInstance(type);
            }
            Debug.LogWarning("Instance of " + className + " couldn't be created because there is no script with that name.");
            return null;
        }

        private static void CallMessage(ScriptableObject target, string method)
        {
            for (Type t = target.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(target, null);
                    return;
                }
            }
        }
    }
}
