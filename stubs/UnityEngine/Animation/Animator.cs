// Stand-in for Unity's Animator: a state holder. It keeps the parameters (triggers, bools, ints)
// and the state last played, whose normalized time runs on game time over the state's
// length (its clip's length, 1 s without one), scaled by speed. No state machine runs: triggers and
// parameters change no state, no curves are evaluated and no animation events are raised.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;
        private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        // Clips made for states the controller has no clip for, one per state.
        private readonly Dictionary<int, AnimationClip> _stateClips = new Dictionary<int, AnimationClip>();

        private bool _hasState;
        private string _stateName;
        private int _stateHash;
        // Normalized time of the current state at game time _since.
        private float _baseTime;
        private float _since;

        public float speed
        {
            get { return m_Speed; }
            set
            {
                _baseTime = CurrentNormalizedTime();
                _since = Time.time;
                m_Speed = value;
            }
        }

        // Unity's name hash (CRC-32 of the UTF-8 name).
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return (int)~crc;
        }

        // ---- parameters ----

        public void SetTrigger(string name)
        {
            SetTrigger(StringToHash(name));
        }

        public void SetTrigger(int id)
        {
            _bools[id] = true;
        }

        public void SetBool(string name, bool value)
        {
            _bools[StringToHash(name)] = value;
        }

        public void SetInteger(string name, int value)
        {
            _ints[StringToHash(name)] = value;
        }

        public int GetInteger(string name)
        {
            return GetInteger(StringToHash(name));
        }

        public int GetInteger(int id)
        {
            return _ints.TryGetValue(id, out int v) ? v : 0;
        }

        // ---- states ----

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Enter(stateName, StringToHash(stateName), normalizedTime);
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            AnimationClip clip = m_Controller != null ? m_Controller.FindClip(stateNameHash) : null;
            Enter(clip != null ? clip.name : null, stateNameHash, normalizedTime);
        }

        // Without a normalized time, a state that is already playing goes on; another starts at 0.
        private void Enter(string stateName, int hash, float normalizedTime)
        {
            EnsureState();
            bool same = hash == _stateHash;
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (same)
                {
                    return;
                }
                normalizedTime = 0f;
            }
            _stateHash = hash;
            _stateName = stateName;
            _baseTime = normalizedTime;
            _since = Time.time;
        }

        // Before anything is played the layer is in its default state: the controller's first clip.
        private void EnsureState()
        {
            if (_hasState)
            {
                return;
            }
            _hasState = true;
            AnimationClip first = m_Controller != null ? m_Controller.DefaultClip : null;
            _stateName = first != null ? first.name : "";
            _stateHash = StringToHash(_stateName);
            _baseTime = 0f;
            _since = Time.time;
        }

        private AnimationClip StateClip()
        {
            EnsureState();
            AnimationClip clip = m_Controller != null ? m_Controller.FindClip(_stateHash) : null;
            if (clip != null)
            {
                return clip;
            }
            if (!_stateClips.TryGetValue(_stateHash, out clip))
            {
                clip = new AnimationClip(_stateName ?? "", 1f);
                _stateClips[_stateHash] = clip;
            }
            return clip;
        }

        private float CurrentNormalizedTime()
        {
            if (!_hasState)
            {
                return 0f;
            }
            float length = StateClip().length;
            if (length <= 0f)
            {
                return _baseTime;
            }
            return _baseTime + (Time.time - _since) * m_Speed / length;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            EnsureState();
            int fullPath = _stateName != null ? StringToHash("Base Layer." + _stateName) : _stateHash;
            return new AnimatorStateInfo(_stateHash, fullPath, CurrentNormalizedTime());
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new[] { new AnimatorClipInfo(StateClip()) };
        }
    }
}
