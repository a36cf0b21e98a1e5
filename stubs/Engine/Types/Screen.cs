// Stand-in for UnityEngine.Screen (Unity engine).
namespace UnityEngine
{
    /// <summary>The device screen: 640 x 1136 pixels in portrait unless SetResolution changes it.</summary>
    public sealed class Screen
    {
        private static int s_Width = 640;
        private static int s_Height = 1136;
        private static bool s_FullScreen = true;
        private static int s_SleepTimeout = SleepTimeout.SystemSetting;
        private static ScreenOrientation s_Orientation = ScreenOrientation.Portrait;

        public static int width { get { return s_Width; } }

        public static int height { get { return s_Height; } }

        /// <summary>Pixels per inch.</summary>
        public static float dpi { get { return 320f; } }

        public static bool fullScreen
        {
            get { return s_FullScreen; }
            set { s_FullScreen = value; }
        }

        /// <summary>Seconds without input before the screen dims, or a SleepTimeout constant.</summary>
        public static int sleepTimeout
        {
            get { return s_SleepTimeout; }
            set { s_SleepTimeout = value; }
        }

        /// <summary>
        /// The orientation; setting AutoRotation lets the device choose, and the screen stays as it is
        /// (portrait) here.
        /// </summary>
        public static ScreenOrientation orientation
        {
            get { return s_Orientation; }
            set
            {
                if (value == ScreenOrientation.Unknown) return;
                if (value == ScreenOrientation.AutoRotation) return;
                bool wasPortrait = IsPortrait(s_Orientation);
                s_Orientation = value;
                if (wasPortrait != IsPortrait(value))
                {
                    int w = s_Width;
                    s_Width = s_Height;
                    s_Height = w;
                }
            }
        }

        private static bool IsPortrait(ScreenOrientation o)
        {
            return o == ScreenOrientation.Portrait || o == ScreenOrientation.PortraitUpsideDown;
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width <= 0 || height <= 0) return;
            s_Width = width;
            s_Height = height;
            s_FullScreen = fullscreen;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            SetResolution(width, height, fullscreen);
        }
    }
}
