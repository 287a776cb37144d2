// Stand-in for Unity's colliders: Collider (3D) and Collider2D with BoxCollider2D, as component types
// only (the code reads no collider setting).
// No physics runs here, so no collision or trigger message (OnCollision*/OnTrigger*) is ever sent.
namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class BoxCollider2D : Collider2D
    {
    }
}
