// Stand-in for Unity's Collision and ContactPoint: the parts of a collision message the code's
// handlers read. No physics runs here, so nothing makes one.
namespace UnityEngine
{
    public class Collision
    {
        private readonly ContactPoint[] _contacts;

        public ContactPoint[] contacts
        {
            get { return _contacts; }
        }
    }

    public struct ContactPoint
    {
        private readonly Vector3 _point;
        private readonly Collider _otherCollider;

        public Vector3 point
        {
            get { return _point; }
        }

        public Collider otherCollider
        {
            get { return _otherCollider; }
        }
    }
}
