// Stand-in for UnityEngine.TextureFormat (Unity engine).
namespace UnityEngine
{
    /// <summary>Pixel formats of textures (values as in Unity).</summary>
    public enum TextureFormat
    {
        /// <summary>
        /// This holds only some of Unity's formats, with the same values.
        /// </summary>
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        RGBA4444 = 13,
        BGRA32 = 14,
        ETC_RGB4 = 34,
        ETC2_RGBA8 = 47,
    }
}
