// Stand-in for UnityEngine.QualitySettings (Unity engine).
namespace UnityEngine
{
    /// <summary>Rendering quality settings; kept, with no effect here.</summary>
    public sealed class QualitySettings
    {
        private static int s_VSyncCount = 1;

        /// <summary>Frames to wait between screen refreshes, 0 to 4.</summary>
        public static int vSyncCount
        {
            get { return s_VSyncCount; }
            set { s_VSyncCount = Mathf.Clamp(value, 0, 4); }
        }
    }
}
