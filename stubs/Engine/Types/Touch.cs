// Stand-in for UnityEngine.Touch (Unity engine).
namespace UnityEngine
{
    /// <summary>One finger on the screen, in screen pixels.</summary>
    public struct Touch
    {
        /// <summary>
        /// Unity's Touch also carries pressure, radius, type and pen angles; this stub keeps only
        /// these seven values.
        /// </summary>
        private int m_FingerId;
        private Vector2 m_Position;
        private Vector2 m_RawPosition;
        private Vector2 m_PositionDelta;
        private float m_TimeDelta;
        private int m_TapCount;
        private TouchPhase m_Phase;

        public int fingerId
        {
            get { return m_FingerId; }
            set { m_FingerId = value; }
        }

        public Vector2 position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public Vector2 rawPosition
        {
            get { return m_RawPosition; }
            set { m_RawPosition = value; }
        }

        public Vector2 deltaPosition
        {
            get { return m_PositionDelta; }
            set { m_PositionDelta = value; }
        }

        public float deltaTime
        {
            get { return m_TimeDelta; }
            set { m_TimeDelta = value; }
        }

        public int tapCount
        {
            get { return m_TapCount; }
            set { m_TapCount = value; }
        }

        public TouchPhase phase
        {
            get { return m_Phase; }
            set { m_Phase = value; }
        }
    }
}
