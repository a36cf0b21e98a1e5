// Stand-in for UnityEngine.SerializeField (Unity engine).
using System;

namespace UnityEngine
{
    /// <summary>Marks a private field as saved with its object (and so copied by Instantiate).</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class SerializeField : Attribute
    {
    }
}
