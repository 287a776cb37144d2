// Stand-in for Unity's Texture2D: a texture whose pixels the code reads and writes. Image files
// give the size from their header and, for PNG, their pixels; EncodeToPNG writes a real PNG.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private TextureFormat _format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// mipChain is ignored, and pixels are always held as 8-bit RGBA whatever textureFormat
        /// says, which is only kept for the format property; Unity stores the pixels in that format
        /// and adds a mip chain when mipChain is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            SetSize(width, height);
            _format = textureFormat;
        }

        // Placeholder art: an image file's texture, sized from its header, keeping its bytes.
        internal static Texture2D FromFile(string file)
        {
            byte[] bytes = file != null && File.Exists(file) ? File.ReadAllBytes(file) : null;
            Texture2D tex = new Texture2D(4, 4);
            if (bytes != null && ImageCodec.TryReadSize(bytes, out int w, out int h))
            {
                tex.SetEncoded(bytes, w, h);
            }
            tex.name = file == null ? "" : Path.GetFileNameWithoutExtension(file);
            return tex;
        }

        public TextureFormat format
        {
            get { return _format; }
        }

        // ---- pixels ----

        private bool Inside(int x, int y)
        {
            return x >= 0 && y >= 0 && x < width && y < height;
        }

        private int Wrap(int v, int size)
        {
            if (size == 0)
            {
                return 0;
            }
            if (wrapMode == TextureWrapMode.Repeat)
            {
                v %= size;
                return v < 0 ? v + size : v;
            }
            return Mathf.Clamp(v, 0, size - 1);
        }

        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0)
            {
                return Color.clear;
            }
            return Pixels[Wrap(y, height) * width + Wrap(x, width)];
        }

        public Color GetPixelBilinear(float u, float v)
        {
            if (width == 0 || height == 0)
            {
                return Color.clear;
            }
            float fx = u * width - 0.5f;
            float fy = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(fx);
            int y0 = Mathf.FloorToInt(fy);
            float tx = fx - x0;
            float ty = fy - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }

        public Color[] GetPixels()
        {
            return GetPixels(0, 0, width, height);
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
            {
                throw new ArgumentException("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + width + ") or (" + y + " + " + blockHeight + " > " + height + ")");
            }
            Color32[] p = Pixels;
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    result[j * blockWidth + i] = p[(y + j) * width + x + i];
                }
            }
            return result;
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])Pixels.Clone();
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (width == 0 || height == 0)
            {
                return;
            }
            Pixels[Wrap(y, height) * width + Wrap(x, width)] = color;
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels(0, 0, width, height, colors);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null || colors.Length < blockWidth * blockHeight)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            Color32[] p = Pixels;
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    if (Inside(x + i, y + j))
                    {
                        p[(y + j) * width + x + i] = colors[j * blockWidth + i];
                    }
                }
            }
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors == null || colors.Length < width * height)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            Array.Copy(colors, Pixels, width * height);
        }

        // Unity uploads the pixels to the GPU here; with no GPU they already are where readers look.
        public void Apply()
        {
            Apply(true, false);
        }

        public void Apply(bool updateMipmaps)
        {
            Apply(updateMipmaps, false);
        }

        /// <summary>
        /// Both arguments are ignored: Unity rebuilds mip levels when updateMipmaps is true and
        /// discards the CPU copy when makeNoLongerReadable is true, so that later pixel reads
        /// throw, while here the pixels stay readable.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
            // Pixels live in memory only, so there is nothing to upload.
        }

        // Copies from the active render target (RenderTexture.active; else the screen, which has
        // no drawn content here: opaque black).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            RenderTexture target = RenderTexture.active;
            int sw = target != null ? target.width : Screen.width;
            int sh = target != null ? target.height : Screen.height;
            Color32[] from = target != null ? target.Pixels : null;
            int x0 = (int)source.x;
            int y0 = (int)source.y;
            int w = (int)source.width;
            int h = (int)source.height;
            if (x0 < 0 || y0 < 0 || x0 + w > sw || y0 + h > sh)
            {
                Debug.LogError("Trying to read pixels out of bounds");
            }
            Color32[] to = Pixels;
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    int sx = x0 + i;
                    int sy = y0 + j;
                    if (!Inside(destX + i, destY + j) || sx < 0 || sy < 0 || sx >= sw || sy >= sh)
                    {
                        continue;
                    }
                    Color32 c = from != null ? from[sy * sw + sx] : new Color32(0, 0, 0, 255);
                    to[(destY + j) * width + destX + i] = c;
                }
            }
        }

        // ---- image files ----

        public byte[] EncodeToPNG()
        {
            return ImageCodec.EncodePng(Pixels, width, height);
        }

        /// <summary>
        /// quality is ignored and the bytes are a PNG, not a JPEG as Unity's EncodeToJPG returns.
        /// </summary>
        public byte[] EncodeToJPG(int quality)
        {
            return EncodeToPNG();
        }

        public bool LoadImage(byte[] data)
        {
            return LoadImage(data, false);
        }

        // Takes the image's size from its PNG/JPEG header; a PNG's pixels are decoded when read.
        // Bytes that are no image leave Unity's 8x8 error texture and return false.
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            // markNonReadable is ignored and the format property keeps its old value. A JPEG gets
            // only its size: its pixels are never decoded and read as transparent black, where
            // Unity decodes them.
            if (data != null && ImageCodec.TryReadSize(data, out int w, out int h))
            {
                SetEncoded((byte[])data.Clone(), w, h);
                return true;
            }
            SetSize(8, 8);
            Fill(new Color32(255, 0, 255, 255));
            return false;
        }
    }
}
