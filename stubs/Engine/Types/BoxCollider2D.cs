// Stand-in for UnityEngine.BoxCollider2D (Unity engine).
namespace UnityEngine
{
    /// <summary>A rectangle-shaped 2D collider.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        private Vector2 m_Size = Vector2.one;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }
}
