// Stand-in for Unity's ParticleSystem: no particles are simulated. It keeps its play state on game
// time (playing from Play until duration + start lifetime have passed, or until Stop when looping)
// and its main module's settings; MinMaxGradient holds the start colour.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private bool m_Looping = true;
        [SerializeField] private float m_StartLifetime = 5f;
        [SerializeField] private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);

        private bool _playing;
        private bool _paused;
        private float _playStart;
        private float _pausedElapsed;

        public struct MinMaxGradient
        {
            private readonly ParticleSystemGradientMode _mode;
            private readonly Color _colorMin;
            private readonly Color _colorMax;
            private readonly Gradient _gradient;

            public MinMaxGradient(Gradient gradient)
            {
                _mode = ParticleSystemGradientMode.Gradient;
                _colorMin = Color.white;
                _colorMax = Color.white;
                _gradient = gradient;
            }

            public MinMaxGradient(Color color)
            {
                _mode = ParticleSystemGradientMode.Color;
                _colorMin = color;
                _colorMax = color;
                _gradient = null;
            }

            public MinMaxGradient(Color min, Color max)
            {
                _mode = ParticleSystemGradientMode.TwoColors;
                _colorMin = min;
                _colorMax = max;
                _gradient = null;
            }

            public ParticleSystemGradientMode mode
            {
                get { return _mode; }
            }

            public Color color
            {
                get { return _colorMax; }
            }

            public Color colorMin
            {
                get { return _colorMin; }
            }

            public Color colorMax
            {
                get { return _colorMax; }
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }

        // A handle on the system's main settings: setting through a copy changes the system.
        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public MinMaxGradient startColor
            {
                get { return _system.m_StartColor; }
                set { _system.m_StartColor = value; }
            }

            public float duration
            {
                get { return _system.m_Duration; }
                set { _system.m_Duration = value; }
            }

            public bool loop
            {
                get { return _system.m_Looping; }
                set { _system.m_Looping = value; }
            }

            public float startLifetime
            {
                get { return _system.m_StartLifetime; }
                set { _system.m_StartLifetime = value; }
            }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        private float Elapsed
        {
            get { return _paused ? _pausedElapsed : Time.time - _playStart; }
        }

        public bool isPlaying
        {
            get
            {
                if (!_playing || _paused)
                {
                    return false;
                }
                if (!m_Looping && Elapsed >= m_Duration + m_StartLifetime)
                {
                    _playing = false;
                }
                return _playing;
            }
        }

        public bool isPaused
        {
            get { return _playing && _paused; }
        }

        public bool isStopped
        {
            get { return !isPlaying && !isPaused; }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            ForEach(withChildren, ps =>
            {
                if (ps._paused)
                {
                    ps._paused = false;
                    ps._playStart = Time.time - ps._pausedElapsed;
                }
                else if (!ps.isPlaying)
                {
                    ps._playing = true;
                    ps._playStart = Time.time;
                }
            });
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            ForEach(withChildren, ps =>
            {
                ps._playing = false;
                ps._paused = false;
            });
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            ForEach(withChildren, ps =>
            {
                if (ps.isPlaying)
                {
                    ps._pausedElapsed = ps.Elapsed;
                    ps._paused = true;
                }
            });
        }

        private void ForEach(bool withChildren, Action<ParticleSystem> action)
        {
            if (!withChildren)
            {
                action(this);
                return;
            }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                action(ps);
            }
        }
    }
}
