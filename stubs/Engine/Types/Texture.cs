// Stand-in for UnityEngine.Texture (Unity engine).

namespace UnityEngine
{
    /// <summary>Base of image assets; a bare texture is a 1x1 placeholder.</summary>
    public class Texture : Object
    {
        protected int m_Width = 1;
        protected int m_Height = 1;

        /// <summary>
        /// Public here, while Unity's Texture constructor is protected.
        /// </summary>
        public Texture()
        {
        }

        public virtual int width
        {
            get { return m_Width; }
        }

        public virtual int height
        {
            get { return m_Height; }
        }

        public Vector2 texelSize
        {
            get { return new Vector2(1f / width, 1f / height); }
        }
    }
}
