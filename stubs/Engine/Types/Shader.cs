// Stand-in for UnityEngine.Shader (Unity engine).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A shader known by its name; Find gives one shader object per name.</summary>
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly object s_Lock = new object();

        public Shader()
        {
        }

        public Shader(string name)
        {
            this.name = name;
        }

        /// <summary>The shader of that name (the same object every time); null for a null or empty name.</summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (s_Lock)
            {
                Shader shader;
                if (!s_Shaders.TryGetValue(name, out shader) || shader == null)
                {
                    shader = new Shader(name);
                    s_Shaders[name] = shader;
                }
                return shader;
            }
        }

        public bool isSupported { get { return true; } }

        public int renderQueue { get { return 2000; } }
    }
}
