// Stand-in for Unity's ParticleSystemGradientMode: how a MinMaxGradient picks its colour.
namespace UnityEngine
{
    public enum ParticleSystemGradientMode
    {
        Color = 0,
        Gradient = 1
    }
}
