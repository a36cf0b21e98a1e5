// Stand-in for TMPro.TextMeshPro (TextMesh Pro).
using UnityEngine;

namespace TMPro
{
    /// <summary>A text drawn in the scene (not on a canvas). Its text shows on the text screen.</summary>
    public class TextMeshPro : MonoBehaviour, IScreenText
    {
        private string m_Text = "";
        private TMP_FontAsset m_Font;
        private Material m_SharedMaterial;
        private Material m_FontMaterial;
        private float m_FontSize = 36f;
        private Color m_Color = Color.white;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public TMP_FontAsset font
        {
            get { return m_Font; }
            set
            {
                m_Font = value;
                m_SharedMaterial = null;
                m_FontMaterial = null;
            }
        }

        /// <summary>The material shared with the font.</summary>
        public Material fontSharedMaterial
        {
            get
            {
                if (m_SharedMaterial == null && m_Font != null) m_SharedMaterial = m_Font.material;
                return m_SharedMaterial;
            }
            set
            {
                m_SharedMaterial = value;
                m_FontMaterial = null;
            }
        }

        /// <summary>This text's own copy of the shared material, made on first use.</summary>
        public Material fontMaterial
        {
            get
            {
                if (m_FontMaterial == null)
                {
                    Material shared = fontSharedMaterial;
                    m_FontMaterial = shared != null ? new Material(shared) : new Material(Shader.Find("TextMeshPro/Distance Field"));
                    m_FontMaterial.name = (shared != null ? shared.name : "TextMeshPro") + " (Instance)";
                }
                return m_FontMaterial;
            }
            set { m_FontMaterial = value; }
        }

        public float fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>What the text screen shows for this component.</summary>
        public string ScreenText
        {
            get { return m_Text; }
        }
    }
}
