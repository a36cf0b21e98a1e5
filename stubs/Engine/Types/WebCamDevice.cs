// Stand-in for UnityEngine.WebCamDevice (Unity engine).
namespace UnityEngine
{
    /// <summary>A camera of the device.</summary>
    public struct WebCamDevice
    {
        private string m_Name;
        private bool m_IsFrontFacing;

        public WebCamDevice(string name, bool isFrontFacing)
        {
            m_Name = name;
            m_IsFrontFacing = isFrontFacing;
        }

        public string name { get { return m_Name; } }

        public bool isFrontFacing { get { return m_IsFrontFacing; } }
    }
}
