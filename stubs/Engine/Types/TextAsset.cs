// Stand-in for UnityEngine.TextAsset (Unity engine).
using System;
using System.Text;

namespace UnityEngine
{
    /// <summary>A text or binary file shipped with the game.</summary>
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;
        private string m_Text;

        /// <summary>An empty placeholder.</summary>
        public TextAsset()
            : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            m_Text = text ?? string.Empty;
            m_Bytes = Encoding.UTF8.GetBytes(m_Text);
        }

        /// <summary>An asset of raw bytes; its text is the bytes read as UTF-8 (a leading byte order mark is dropped).</summary>
        public TextAsset(byte[] bytes)
        {
            m_Bytes = bytes != null ? (byte[])bytes.Clone() : new byte[0];
        }

        public string text
        {
            get
            {
                if (m_Text == null)
                {
                    int start = (m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF) ? 3 : 0;
                    m_Text = Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
                }
                return m_Text;
            }
        }

        public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

        public override string ToString()
        {
            return text;
        }
    }
}
