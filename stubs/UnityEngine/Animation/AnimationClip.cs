// Stand-in for Unity's AnimationClip: a named clip and its length. No curves: a clip stands for one
// authored in the editor, 1 s long unless made with another length.
namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        private float _length = 1f;

        public AnimationClip()
        {
        }

        internal AnimationClip(string name, float length)
        {
            this.name = name ?? "";
            _length = length;
        }

        public float length
        {
            get { return _length; }
        }
    }
}
