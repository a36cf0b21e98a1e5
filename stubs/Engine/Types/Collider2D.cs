// Stand-in for UnityEngine.Collider2D (Unity engine).
namespace UnityEngine
{
    /// <summary>Base of the 2D colliders. There is no collision detection here.</summary>
    public class Collider2D : Behaviour
    {
        private bool m_IsTrigger;
        private Vector2 m_Offset = Vector2.zero;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }
    }
}
