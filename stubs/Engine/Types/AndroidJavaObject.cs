// Stand-in for UnityEngine.AndroidJavaObject (Unity engine).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A Java object on Android. There is no Java here: calls do nothing, and those that return a
    /// value return its default (null for objects and strings).
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public string ClassName { get { return m_ClassName; } }

        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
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
            return default(FieldType);
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val)
        {
        }

        public void Dispose()
        {
        }
    }
}
