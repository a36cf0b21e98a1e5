// Stand-in for UnityEngine.KeyCode (Unity engine).
namespace UnityEngine
{
    /// <summary>Keys and buttons (values as in Unity). Escape is Android's back key.</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
    }
}
