// Stand-in for UnityEngine.AudioListener (Unity engine).
namespace UnityEngine
{
    /// <summary>The ears of the scene, with the global volume and pause switch.</summary>
    public class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;

        public static float volume
        {
            get { return s_Volume; }
            set { s_Volume = Mathf.Clamp01(value); }
        }

        public static bool pause { get; set; }
    }
}
