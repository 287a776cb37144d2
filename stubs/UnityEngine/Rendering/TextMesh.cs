// Stand-in for Unity's TextMesh: the component type only (the code sets nothing on it; nothing is
// drawn).
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
    }
}
