// Stand-in for UnityEngine.FontStyle (Unity engine).
namespace UnityEngine
{
    /// <summary>Font styles of text.</summary>
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3,
    }
}
