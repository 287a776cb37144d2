// Stand-in for Unity's RuntimeAnimatorController: the clips of an animator controller. Its states
// are taken to be named after its clips, the first clip being the default state.
using System;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        private AnimationClip[] _clips = Array.Empty<AnimationClip>();

        public RuntimeAnimatorController()
        {
        }

        internal AnimationClip FindClip(int stateHash)
        {
            foreach (AnimationClip clip in _clips)
            {
                if (clip != null && Animator.StringToHash(clip.name) == stateHash)
                {
                    return clip;
                }
            }
            return null;
        }

        internal AnimationClip DefaultClip
        {
            get { return _clips.Length == 0 ? null : _clips[0]; }
        }
    }
}
