// Stand-in for UnityEngine.AndroidJavaObject (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A Java object on Android. There is no Java here: calls do nothing, and those that return a
    /// value return its default (null for strings), or an empty Java object where a Java object is asked for;
    /// but the objects of a class that has a stand-in (a plug-in's Java side, see StandIns) have their calls answered by it.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Stand-ins for Java classes, by class name: each answers a call (the object, the method, its arguments).</summary>
        public static readonly Dictionary<string, Func<AndroidJavaObject, string, object[], object>> StandIns =
            new Dictionary<string, Func<AndroidJavaObject, string, object[], object>>();

        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public string ClassName { get { return m_ClassName; } }

        public void Call(string methodName, params object[] args)
        {
            Func<AndroidJavaObject, string, object[], object> standIn;
            if (StandIns.TryGetValue(m_ClassName, out standIn))
                standIn(this, methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Nothing<ReturnType>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Nothing<ReturnType>(methodName);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public void Set<FieldType>(string fieldName, FieldType val)
        {
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Nothing<FieldType>(fieldName);
        }

        private static T Nothing<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            return default(T);
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val)
        {
        }

        public void Dispose()
        {
        }
    }
}
