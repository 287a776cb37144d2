// Stand-in for Unity's FilterMode: how a texture is sampled (kept as a value, nothing is drawn).
namespace UnityEngine
{
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }
}
