// Stand-in for Unity's AnimatorStateInfo and AnimatorClipInfo: a snapshot of an animator layer's
// current state (taken when asked, as in Unity) and of the clip it plays.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly int _shortNameHash;
        private readonly int _fullPathHash;
        private readonly float _normalizedTime;

        internal AnimatorStateInfo(int shortNameHash, int fullPathHash, float normalizedTime)
        {
            _shortNameHash = shortNameHash;
            _fullPathHash = fullPathHash;
            _normalizedTime = normalizedTime;
        }

        // True for the state's own name or its path in the base layer ("Base Layer.Name").
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == _shortNameHash || hash == _fullPathHash;
        }

        public float normalizedTime
        {
            get { return _normalizedTime; }
        }
    }

    public struct AnimatorClipInfo
    {
        private readonly AnimationClip _clip;

        internal AnimatorClipInfo(AnimationClip clip)
        {
            _clip = clip;
        }

        public AnimationClip clip
        {
            get { return _clip; }
        }
    }
}
