// Stand-in for Unity's AudioSource: plays its clip on game time without sound. isPlaying holds from
// Play until the clip's length has passed (a looping clip plays until stopped), `time` is the
// playback position, and the volume and loop settings are kept. playOnAwake starts the clip on the
// first frame after the source is made, as Awake would.
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_audioClip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_PlayOnAwake = true;

        private bool _playing;
        private bool _paused;
        // While playing: the game time at which the position was _startPosition.
        private float _startTime;
        private float _startPosition;
        // While stopped or paused: the position Play or UnPause goes on from.
        private float _position;

        public AudioSource()
        {
            new AsyncOperation(() =>
            {
                if (m_PlayOnAwake && !_playing && m_audioClip != null && gameObject != null && isActiveAndEnabled)
                {
                    Play();
                }
                return true;
            });
        }

        public AudioClip clip
        {
            get { return m_audioClip; }
            set
            {
                if (value != m_audioClip)
                {
                    Stop();
                }
                m_audioClip = value;
            }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set
            {
                float position = time;
                m_Loop = value;
                Rebase(position);
            }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        private float ClipLength
        {
            get { return m_audioClip == null ? 0f : m_audioClip.length; }
        }

        // Where playback is now; a clip that ran out stops, back at the start.
        private float Elapsed()
        {
            if (!_playing)
            {
                return _position;
            }
            if (_paused)
            {
                return _position;
            }
            float length = ClipLength;
            float position = _startPosition + Math.Max(0f, Time.time - _startTime);
            if (m_Loop && length > 0f)
            {
                return position % length;
            }
            if (position >= length)
            {
                _playing = false;
                _position = 0f;
                return 0f;
            }
            return position;
        }

        private void Rebase(float position)
        {
            if (_playing && !_paused)
            {
                _startPosition = position;
                _startTime = Math.Max(Time.time, _startTime);
            }
        }

        public bool isPlaying
        {
            get
            {
                Elapsed();
                return _playing && !_paused;
            }
        }

        public float time
        {
            get { return Elapsed(); }
            set
            {
                float position = Mathf.Clamp(value, 0f, ClipLength);
                if (_playing && !_paused)
                {
                    _startPosition = position;
                    _startTime = Math.Max(Time.time, _startTime);
                }
                else
                {
                    _position = position;
                }
            }
        }

        public void Play()
        {
            PlayAt(Time.time);
        }

        public void PlayDelayed(float delay)
        {
            PlayAt(Time.time + Math.Max(0f, delay));
        }

        // Starts from the position set while stopped (0 after Stop or the clip's end); playing again
        // while playing restarts the clip.
        private void PlayAt(float startTime)
        {
            if (m_audioClip == null)
            {
                return;
            }
            float from = _playing ? 0f : _position;
            _playing = true;
            _paused = false;
            _startTime = startTime;
            _startPosition = from;
            _position = 0f;
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
            _position = 0f;
        }

        public void Pause()
        {
            if (_playing && !_paused)
            {
                _position = Elapsed();
                _paused = _playing;
            }
        }

        public void UnPause()
        {
            if (_playing && _paused)
            {
                _paused = false;
                _startTime = Time.time;
                _startPosition = _position;
                _position = 0f;
            }
        }
    }
}
