// Stand-in for UnityEngine.Material (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A shader plus named properties (textures, floats, ints, colours).</summary>
    public class Material : Object
    {
        private const string MainTexProperty = "_MainTex";
        private const string ColorProperty = "_Color";

        private Shader m_Shader;
        private int m_RenderQueue = -1;
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

        /// <summary>A placeholder material with no shader.</summary>
        public Material()
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
        }

        /// <summary>A copy of the source material: its shader, name and properties.</summary>
        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException("source");
            name = source.name;
            m_Shader = source.m_Shader;
            m_RenderQueue = source.m_RenderQueue;
            foreach (KeyValuePair<string, Texture> kv in source.m_Textures) m_Textures[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, float> kv in source.m_Floats) m_Floats[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Color> kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector4> kv in source.m_Vectors) m_Vectors[kv.Key] = kv.Value;
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        /// <summary>
        /// Unity takes the main texture, and the main colour below, from the property the shader
        /// marks as main and falls back to _MainTex and _Color; this stub always uses those two
        /// names.
        /// </summary>
        public Texture mainTexture
        {
            get { return GetTexture(MainTexProperty); }
            set { SetTexture(MainTexProperty, value); }
        }

        public Color color
        {
            get { return GetColor(ColorProperty); }
            set { SetColor(ColorProperty, value); }
        }

        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (m_Shader != null ? m_Shader.renderQueue : 2000); }
            set { m_RenderQueue = value; }
        }

        /// <summary>
        /// Unity's HasProperty asks whether the material's shader declares the name; this stub
        /// ignores the shader and is true only for a name already given a value through a setter, a
        /// copy or CopyPropertiesFromMaterial.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            if (propertyName == null) return false;
            return m_Textures.ContainsKey(propertyName) || m_Floats.ContainsKey(propertyName)
                || m_Colors.ContainsKey(propertyName) || m_Vectors.ContainsKey(propertyName);
        }

        public void SetTexture(string propertyName, Texture value)
        {
            m_Textures[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_Textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetFloat(string propertyName, float value)
        {
            m_Floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            float f;
            return m_Floats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        /// <summary>Ints are kept as floats, as in Unity.</summary>
        public void SetInt(string propertyName, int value)
        {
            m_Floats[propertyName] = value;
        }

        public int GetInt(string propertyName)
        {
            return (int)GetFloat(propertyName);
        }

        public void SetColor(string propertyName, Color value)
        {
            m_Colors[propertyName] = value;
        }

        /// <summary>The colour set under that name; white if none was set.</summary>
        public Color GetColor(string propertyName)
        {
            Color c;
            return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetVector(string propertyName, Vector4 value)
        {
            m_Vectors[propertyName] = value;
        }

        public Vector4 GetVector(string propertyName)
        {
            Vector4 v;
            return m_Vectors.TryGetValue(propertyName, out v) ? v : Vector4.zero;
        }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) throw new ArgumentNullException("mat");
            foreach (KeyValuePair<string, Texture> kv in mat.m_Textures) m_Textures[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, float> kv in mat.m_Floats) m_Floats[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Color> kv in mat.m_Colors) m_Colors[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector4> kv in mat.m_Vectors) m_Vectors[kv.Key] = kv.Value;
        }
    }
}
