// Stand-in for UnityEngine.Collider (Unity engine).
namespace UnityEngine
{
    /// <summary>Base of the 3D colliders; NGUI uses them as touch areas. There is no physics here.</summary>
    public class Collider : Component
    {
        private bool m_Enabled = true;
        private bool m_IsTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }
    }
}
