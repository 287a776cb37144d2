// Stand-in for Unity's RenderTexture: a texture cameras and Graphics.Blit draw into. Nothing is
// rendered: it keeps its size and the pixels that Blit copied into it; `active` is the target
// Texture2D.ReadPixels reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        private static readonly List<RenderTexture> _temporaryPool = new List<RenderTexture>();
        private int _depth;
        private RenderTextureFormat _format;

        public static RenderTexture active { get; set; }

        // A fresh start of the player: no active target, no pooled temporaries.
        internal static void ResetState()
        {
            active = null;
            _temporaryPool.Clear();
        }

        // A blank render texture asset for a scene's reference: 256x256, as a
        // new render texture asset is.
        internal RenderTexture() : this(256, 256, 24)
        {
        }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            SetSize(width, height);
            _depth = depth;
            _format = format;
        }

        // No GPU memory to allocate: the pixels are made when first read.
        public bool Create()
        {
            return true;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            for (int i = 0; i < _temporaryPool.Count; i++)
            {
                RenderTexture rt = _temporaryPool[i];
                if (rt && rt.width == width && rt.height == height && rt._depth == depthBuffer && rt._format == format)
                {
                    _temporaryPool.RemoveAt(i);
                    return rt;
                }
            }
            var created = new RenderTexture(width, height, depthBuffer, format);
            created.name = "TempBuffer " + created.GetInstanceID() + " " + width + "x" + height;
            created.Create();
            return created;
        }

        // A released temporary goes back to the pool for a later GetTemporary of the same kind.
        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !_temporaryPool.Contains(temp))
            {
                _temporaryPool.Add(temp);
            }
        }
    }
}
