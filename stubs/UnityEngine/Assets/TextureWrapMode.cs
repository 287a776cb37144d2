// Stand-in for Unity's TextureWrapMode: how a texture repeats (kept as a value, nothing is drawn).
namespace UnityEngine
{
    public enum TextureWrapMode
    {
        Repeat = 0
    }
}
