// Stand-in for UnityEngine.Texture2D (Unity engine).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// A 2D image held as an array of colours (row 0 at the bottom, as in Unity). Placeholders made
    /// with no size are 1x1 and transparent. Formats without alpha keep alpha at 1.
    /// </summary>
    public class Texture2D : Texture
    {
        private TextureFormat m_Format = TextureFormat.RGBA32;
        private bool m_MipChain = true;
        private Color[] m_Pixels;

        /// <summary>A 1x1 blank placeholder.</summary>
        public Texture2D()
        {
        }

        /// <summary>A 1x1 blank placeholder with the given name.</summary>
        public Texture2D(string name)
        {
            this.name = name;
        }

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("Texture dimensions must be positive.");
            m_Width = width;
            m_Height = height;
            m_Format = format;
            m_MipChain = mipChain;
        }

        /// <summary>
        /// The linear flag is ignored here, so the texture is treated like any other; in Unity it
        /// marks the pixel data as linear colour space rather than sRGB.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear)
            : this(width, height, format, mipChain)
        {
        }

        public TextureFormat format { get { return m_Format; } }

        public int mipmapCount
        {
            get
            {
                if (!m_MipChain) return 1;
                int n = 1;
                int size = Math.Max(m_Width, m_Height);
                while (size > 1)
                {
                    size >>= 1;
                    n++;
                }
                return n;
            }
        }

        private bool HasAlpha
        {
            get { return m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.RGB565 && m_Format != TextureFormat.ETC_RGB4; }
        }

        private Color[] Pixels
        {
            get
            {
                if (m_Pixels == null)
                {
                    m_Pixels = new Color[m_Width * m_Height];
                    if (!HasAlpha)
                    {
                        for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.black;
                    }
                }
                return m_Pixels;
            }
        }

        /// <summary>
        /// Colours are kept as clamped floats and are not rounded to the format's bit depth. In
        /// Unity an 8-bit format such as RGBA32 stores 0.5 as the nearest byte, so it reads back
        /// slightly changed, while here it reads back as exactly 0.5.
        /// </summary>
        private Color Store(Color c)
        {
            c.r = Mathf.Clamp01(c.r);
            c.g = Mathf.Clamp01(c.g);
            c.b = Mathf.Clamp01(c.b);
            c.a = HasAlpha ? Mathf.Clamp01(c.a) : 1f;
            return c;
        }

        public Color GetPixel(int x, int y)
        {
            // Coordinates outside the texture are always clamped to the nearest edge here; Unity
            // clamps or repeats them according to the texture's wrapMode.
            x = Math.Min(Math.Max(x, 0), m_Width - 1);
            y = Math.Min(Math.Max(y, 0), m_Height - 1);
            return Pixels[y * m_Width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            Pixels[y * m_Width + x] = Store(color);
        }

        public Color[] GetPixels()
        {
            return (Color[])Pixels.Clone();
        }

        public Color[] GetPixels(int miplevel)
        {
            // The mip level is ignored and the full-size pixels come back, whereas Unity returns
            // the pixels of the requested level.
            return GetPixels();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            Color[] result = new Color[blockWidth * blockHeight];
            Color[] pixels = Pixels;
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(pixels, (y + row) * m_Width + x, result, row * blockWidth, blockWidth);
            }
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels(0, 0, m_Width, m_Height, colors);
        }

        public void SetPixels(Color[] colors, int miplevel)
        {
            // The mip level is ignored, so every call writes the full-size image; Unity writes the
            // named level.
            SetPixels(colors);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null) throw new ArgumentNullException("colors");
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            Color[] pixels = Pixels;
            for (int row = 0; row < blockHeight; row++)
            {
                for (int col = 0; col < blockWidth; col++)
                {
                    pixels[(y + row) * m_Width + x + col] = Store(colors[row * blockWidth + col]);
                }
            }
        }

        private void CheckBlock(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
            {
                throw new ArgumentException("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + m_Width
                    + " or " + y + " + " + blockHeight + " > " + m_Height + ")");
            }
        }

        /// <summary>
        /// Copies a rectangle of the screen into the texture at (destX, destY). Nothing is drawn here, so
        /// the screen reads as opaque black.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        /// <summary>
        /// Only the width and height of source are used: its position and recalculateMipMaps are
        /// ignored. Unity copies from that position in the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            int w = (int)source.width;
            int h = (int)source.height;
            for (int row = 0; row < h; row++)
            {
                for (int col = 0; col < w; col++) SetPixel(destX + col, destY + row, Color.black);
            }
        }

        /// <summary>
        /// Apply does nothing here, since reads come straight from the pixel array; Unity uploads
        /// the changed pixels to the GPU, and they are not drawn until then.
        /// </summary>
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        /// <summary>Encodes the pixels as an 8-bit RGBA PNG image.</summary>
        public byte[] EncodeToPNG()
        {
            Color[] pixels = Pixels;
            byte[] raw = new byte[m_Height * (1 + m_Width * 4)];
            int p = 0;
            for (int y = m_Height - 1; y >= 0; y--)
            {
                raw[p++] = 0;
                for (int x = 0; x < m_Width; x++)
                {
                    Color c = pixels[y * m_Width + x];
                    raw[p++] = ToByte(c.r);
                    raw[p++] = ToByte(c.g);
                    raw[p++] = ToByte(c.b);
                    raw[p++] = ToByte(c.a);
                }
            }
            byte[] compressed;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true))
                {
                    z.Write(raw, 0, raw.Length);
                }
                compressed = ms.ToArray();
            }
            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                byte[] header = new byte[13];
                WriteBigEndian(header, 0, (uint)m_Width);
                WriteBigEndian(header, 4, (uint)m_Height);
                header[8] = 8;
                header[9] = 6;
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static byte ToByte(float f)
        {
            return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] length = new byte[4];
            WriteBigEndian(length, 0, (uint)data.Length);
            stream.Write(length, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) typeAndData[i] = (byte)type[i];
            Array.Copy(data, 0, typeAndData, 4, data.Length);
            stream.Write(typeAndData, 0, typeAndData.Length);
            byte[] crc = new byte[4];
            WriteBigEndian(crc, 0, Crc32(typeAndData));
            stream.Write(crc, 0, 4);
        }

        private static uint[] s_CrcTable;

        private static uint Crc32(byte[] data)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            for (int i = 0; i < data.Length; i++) crc = s_CrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
