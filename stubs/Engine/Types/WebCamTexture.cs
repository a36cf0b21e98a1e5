// Stand-in for UnityEngine.WebCamTexture (Unity engine).
namespace UnityEngine
{
    /// <summary>
    /// The live picture of a device camera. The device here has one camera, rear-facing, whose picture is
    /// blank; Play only starts when the named device is among the devices.
    /// </summary>
    public sealed class WebCamTexture : Texture
    {
        /// <summary>
        /// The device list is fixed at this one entry, unlike Unity, which lists the cameras
        /// actually present.
        /// </summary>
        private static WebCamDevice[] s_Devices = { new WebCamDevice("Camera 0", false) };

        private string m_DeviceName = "";
        private int m_RequestedWidth;
        private int m_RequestedHeight;
        private float m_RequestedFPS;
        private bool m_IsPlaying;

        public WebCamTexture()
        {
        }

        public WebCamTexture(string deviceName)
        {
            m_DeviceName = deviceName ?? "";
        }

        public WebCamTexture(int requestedWidth, int requestedHeight)
            : this("", requestedWidth, requestedHeight, 0)
        {
        }

        public WebCamTexture(int requestedWidth, int requestedHeight, int requestedFPS)
            : this("", requestedWidth, requestedHeight, requestedFPS)
        {
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
            : this(deviceName, requestedWidth, requestedHeight, 0)
        {
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            m_DeviceName = deviceName ?? "";
            m_RequestedWidth = requestedWidth;
            m_RequestedHeight = requestedHeight;
            m_RequestedFPS = requestedFPS;
        }

        /// <summary>The cameras of the device.</summary>
        public static WebCamDevice[] devices
        {
            get { return (WebCamDevice[])s_Devices.Clone(); }
        }

        public string deviceName
        {
            get { return m_DeviceName; }
            set { m_DeviceName = value ?? ""; }
        }

        public int requestedWidth
        {
            get { return m_RequestedWidth; }
            set { m_RequestedWidth = value; }
        }

        public int requestedHeight
        {
            get { return m_RequestedHeight; }
            set { m_RequestedHeight = value; }
        }

        public float requestedFPS
        {
            get { return m_RequestedFPS; }
            set { m_RequestedFPS = value; }
        }

        public bool isPlaying { get { return m_IsPlaying; } }

        public int videoRotationAngle { get { return 0; } }

        public bool videoVerticallyMirrored { get { return false; } }

        /// <summary>
        /// Always false here, so code that waits for a new camera frame never gets one; in Unity it
        /// is true on frames that brought a new image.
        /// </summary>
        public bool didUpdateThisFrame { get { return false; } }

        public void Play()
        {
            foreach (WebCamDevice device in s_Devices)
            {
                if (m_DeviceName.Length == 0 || device.name == m_DeviceName)
                {
                    m_IsPlaying = true;
                    return;
                }
            }
            Debug.LogError("Cannot start the web camera: no device" + (m_DeviceName.Length > 0 ? " named " + m_DeviceName : "") + ".");
        }

        public void Pause()
        {
            m_IsPlaying = false;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }
    }
}
