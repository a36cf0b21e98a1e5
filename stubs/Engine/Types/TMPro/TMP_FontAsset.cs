// Stand-in for TMPro.TMP_FontAsset (TextMesh Pro).
using UnityEngine;

namespace TMPro
{
    /// <summary>A TextMesh Pro font: its name and its material.</summary>
    public class TMP_FontAsset : ScriptableObject
    {
        private Material m_Material;

        public TMP_FontAsset()
        {
        }

        public TMP_FontAsset(string name)
        {
            this.name = name;
        }

        public Material material
        {
            get
            {
                // Unlike TextMesh Pro, this stub builds a missing material on first read.
                if (m_Material == null)
                {
                    m_Material = new Material(Shader.Find("TextMeshPro/Distance Field"));
                    m_Material.name = name + " Material";
                }
                return m_Material;
            }
            set { m_Material = value; }
        }
    }
}
