// Stand-in for Unity's Collision and ContactPoint: what a collision message carries. No physics
// runs here, so nothing makes one; they hold the data a physics step would give.
using System;

namespace UnityEngine
{
    public class Collision
    {
        private readonly Collider _collider;
        private readonly ContactPoint[] _contacts;

        internal Collision(Collider collider, ContactPoint[] contacts)
        {
            _collider = collider;
            _contacts = contacts ?? Array.Empty<ContactPoint>();
        }

        public Collider collider
        {
            get { return _collider; }
        }

        public GameObject gameObject
        {
            get { return _collider != null ? _collider.gameObject : null; }
        }

        public Transform transform
        {
            get { return _collider != null ? _collider.transform : null; }
        }

        public ContactPoint[] contacts
        {
            get { return _contacts; }
        }
    }

    public struct ContactPoint
    {
        private readonly Vector3 _point;
        private readonly Vector3 _normal;
        private readonly Collider _thisCollider;
        private readonly Collider _otherCollider;

        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            _point = point;
            _normal = normal;
            _thisCollider = thisCollider;
            _otherCollider = otherCollider;
        }

        public Vector3 point
        {
            get { return _point; }
        }

        public Vector3 normal
        {
            get { return _normal; }
        }

        public Collider thisCollider
        {
            get { return _thisCollider; }
        }

        public Collider otherCollider
        {
            get { return _otherCollider; }
        }
    }
}
