// Stand-in for Unity's Texture: the base of every texture. No GPU: a texture is its size, its
// sampling settings and its pixels in memory (bottom row first), made when first read.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        private int _width;
        private int _height;
        private Color32[] _pixels;
        // Image file bytes whose pixels are decoded when first read (PNG only).
        private byte[] _encoded;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        internal Texture()
        {
        }

        public virtual int width
        {
            get { return _width; }
            set { SetSize(value, _height); }
        }

        public virtual int height
        {
            get { return _height; }
            set { SetSize(_width, value); }
        }

        // A stable stand-in for the GPU handle: the object's instance id.
        public IntPtr GetNativeTexturePtr()
        {
            return new IntPtr(GetInstanceID());
        }

        // New size; the pixels are blank again (as after Unity's Resize/Reinitialize).
        internal void SetSize(int w, int h)
        {
            _width = Math.Max(0, w);
            _height = Math.Max(0, h);
            _pixels = null;
            _encoded = null;
        }

        // Takes an image file's bytes: the size now, the pixels when first read.
        internal void SetEncoded(byte[] bytes, int w, int h)
        {
            SetSize(w, h);
            _encoded = bytes;
        }

        internal Color32[] Pixels
        {
            get
            {
                if (_pixels == null)
                {
                    _pixels = Decode() ?? new Color32[_width * _height];
                    _encoded = null;
                }
                return _pixels;
            }
        }

        private Color32[] Decode()
        {
            if (_encoded == null || !ImageCodec.IsPng(_encoded))
            {
                return null;
            }
            try
            {
                Color32[] decoded = ImageCodec.DecodePng(_encoded, out int w, out int h);
                return decoded != null && w == _width && h == _height ? decoded : null;
            }
            catch (Exception e)
            {
                Debug.LogWarning("Could not decode the PNG of texture '" + name + "': " + e.Message);
                return null;
            }
        }

        internal void Fill(Color32 color)
        {
            Color32[] p = Pixels;
            for (int i = 0; i < p.Length; i++)
            {
                p[i] = color;
            }
        }

        // Copies another texture's pixels into this one, stretched to this size (nearest pixel).
        internal void CopyScaledFrom(Texture source)
        {
            if (source == null || source.width == 0 || source.height == 0)
            {
                return;
            }
            Color32[] from = source.Pixels;
            Color32[] to = Pixels;
            for (int y = 0; y < _height; y++)
            {
                int sy = Math.Min(source.height - 1, y * source.height / Math.Max(1, _height));
                for (int x = 0; x < _width; x++)
                {
                    int sx = Math.Min(source.width - 1, x * source.width / Math.Max(1, _width));
                    to[y * _width + x] = from[sy * source.width + sx];
                }
            }
        }
    }
}
