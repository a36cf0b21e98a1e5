// Stand-in for UnityEngine.ScreenOrientation (Unity engine).
namespace UnityEngine
{
    /// <summary>The orientation of the screen (values as in Unity).</summary>
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        Landscape = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
    }
}
