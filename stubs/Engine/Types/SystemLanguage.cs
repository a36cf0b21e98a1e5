// Stand-in for UnityEngine.SystemLanguage (Unity engine).
namespace UnityEngine
{
    /// <summary>The language of the device (values as in Unity).</summary>
    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        French = 14,
        German = 15,
        Japanese = 22,
        Korean = 23,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
    }
}
