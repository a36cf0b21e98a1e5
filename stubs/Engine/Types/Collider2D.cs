// Stand-in for UnityEngine.Collider2D (Unity engine).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of the 2D colliders. Physics2D.Simulate finds the boxes that begin to overlap a trigger.</summary>
    public class Collider2D : Behaviour
    {
        private static readonly List<Collider2D> s_Colliders = new List<Collider2D>();

        private bool m_IsTrigger;
        private Vector2 m_Offset = Vector2.zero;

        public Collider2D()
        {
            lock (s_Colliders) s_Colliders.Add(this);
        }

        // The colliders not destroyed, the destroyed ones forgotten.
        internal static List<Collider2D> LiveColliders()
        {
            lock (s_Colliders)
            {
                s_Colliders.RemoveAll(c => ReferenceEquals(c, null) || c == null);
                return new List<Collider2D>(s_Colliders);
            }
        }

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
