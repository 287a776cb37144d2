// Stand-in for Unity's AnimatorStateInfo and AnimatorClipInfo: a snapshot of an animator layer's
// current state (taken when asked, as in Unity) and of the clip it plays.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly int _shortNameHash;
        private readonly int _fullPathHash;
        private readonly float _normalizedTime;
        private readonly float _length;
        private readonly float _speed;

        internal AnimatorStateInfo(int shortNameHash, int fullPathHash, float normalizedTime, float length, float speed)
        {
            _shortNameHash = shortNameHash;
            _fullPathHash = fullPathHash;
            _normalizedTime = normalizedTime;
            _length = length;
            _speed = speed;
        }

        // True for the state's own name or its path in the base layer ("Base Layer.Name").
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == _shortNameHash || hash == _fullPathHash;
        }

        public int shortNameHash
        {
            get { return _shortNameHash; }
        }

        public int fullPathHash
        {
            get { return _fullPathHash; }
        }

        public float normalizedTime
        {
            get { return _normalizedTime; }
        }

        public float length
        {
            get { return _length; }
        }

        public float speed
        {
            get { return _speed; }
        }
    }

    public struct AnimatorClipInfo
    {
        private readonly AnimationClip _clip;
        private readonly float _weight;

        internal AnimatorClipInfo(AnimationClip clip, float weight)
        {
            _clip = clip;
            _weight = weight;
        }

        public AnimationClip clip
        {
            get { return _clip; }
        }

        public float weight
        {
            get { return _weight; }
        }
    }
}
