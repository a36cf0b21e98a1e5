// Stand-in for UnityEngine.LogType (Unity engine).
namespace UnityEngine
{
    /// <summary>The kind of a log message.</summary>
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }
}
