// Stand-in for UnityEngine.ExecuteInEditMode (Unity engine).
using System;

namespace UnityEngine
{
    /// <summary>In the editor, runs the script outside play mode; no effect in a player.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
