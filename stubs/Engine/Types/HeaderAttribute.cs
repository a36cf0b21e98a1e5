// Stand-in for UnityEngine.HeaderAttribute (Unity engine).
using System;

namespace UnityEngine
{
    /// <summary>A heading shown above a field in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
