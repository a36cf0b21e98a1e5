// Stand-in for UnityEngine.Font (Unity engine).
namespace UnityEngine
{
    /// <summary>A font asset; here only its name and a material matter.</summary>
    public sealed class Font : Object
    {
        private Material m_Material;

        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public bool dynamic { get { return true; } }

        public int fontSize { get { return 0; } }

        public bool HasCharacter(char c)
        {
            return true;
        }
    }
}
