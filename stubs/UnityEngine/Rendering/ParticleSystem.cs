// Stand-in for Unity's ParticleSystem: no particles are simulated. It keeps its play state on game
// time (playing from Play until duration + start lifetime have passed, or until Stop when looping)
// and its main module's start colour (a MinMaxGradient).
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
        private float _playStart;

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
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public bool isPlaying
        {
            get
            {
                if (!_playing)
                {
                    return false;
                }
                // Unity keeps a non-looping system playing while any of its particles lives; this
                // stub stops it at a fixed duration plus start lifetime of game time.
                if (!m_Looping && Time.time - _playStart >= m_Duration + m_StartLifetime)
                {
                    _playing = false;
                }
                return _playing;
            }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            ForEach(withChildren, ps =>
            {
                if (!ps.isPlaying)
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
            ForEach(withChildren, ps => ps._playing = false);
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
