// Stand-in for Unity's Graphics: Blit copies the source texture's pixels, stretched, into the
// destination render texture (no shader runs); a null destination is the screen, which keeps
// nothing here.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            if (dest != null)
            {
                dest.CopyScaledFrom(source);
            }
        }
    }
}
