// Stand-in for UnityEngine.Sprite (Unity engine).
namespace UnityEngine
{
    /// <summary>A rectangle of a texture; a bare sprite is a placeholder over a 1x1 texture.</summary>
    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        private float m_PixelsPerUnit = 100f;

        public Sprite()
        {
        }

        public Sprite(string name)
        {
            this.name = name;
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.m_Texture = texture;
            sprite.m_Rect = rect;
            sprite.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.m_PixelsPerUnit = pixelsPerUnit;
            return sprite;
        }

        public Texture2D texture
        {
            get
            {
                // With no texture, this stub makes and keeps a placeholder named after the sprite;
                // Unity gives the texture the sprite was made from.
                if (m_Texture == null) m_Texture = new Texture2D(name);
                return m_Texture;
            }
        }

        public Rect rect { get { return m_Rect; } }

        public Rect textureRect { get { return m_Rect; } }

        /// <summary>The pivot in pixels from the rectangle's bottom-left corner.</summary>
        public Vector2 pivot { get { return m_Pivot; } }

        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
    }
}
