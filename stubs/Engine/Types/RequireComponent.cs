// Stand-in for UnityEngine.RequireComponent (Unity engine).
using System;

namespace UnityEngine
{
    /// <summary>Names the components that adding this one brings along.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }

        /// <summary>The required component types that are set, in order.</summary>
        public Type[] Types
        {
            get
            {
                // Unity's RequireComponent has no such property and exposes only the three fields;
                // this one skips null fields, so (null, typeof(T)) yields one entry.
                int n = (m_Type0 != null ? 1 : 0) + (m_Type1 != null ? 1 : 0) + (m_Type2 != null ? 1 : 0);
                Type[] types = new Type[n];
                int i = 0;
                if (m_Type0 != null) types[i++] = m_Type0;
                if (m_Type1 != null) types[i++] = m_Type1;
                if (m_Type2 != null) types[i++] = m_Type2;
                return types;
            }
        }
    }
}
