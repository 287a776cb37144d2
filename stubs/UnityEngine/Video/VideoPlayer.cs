// Stand-in for Unity's UnityEngine.Video.VideoPlayer: plays a video file on game time without
// decoding it. Prepare reads the MP4's duration, size and frame count and is done on the next
// frame (prepareCompleted); Play runs the clock over the video's length, raising started and, at
// the end, loopPointReached (then stopping, or going on when looping). A missing file is a video of
// length 0. `texture` is a blank texture of the video's size (4x4 when unknown).
using System;
using System.IO;

namespace UnityEngine.Video
{
    /// <summary>
    /// Unlike Unity's VideoPlayer, this produces no picture or sound: the audio output mode, the
    /// enabled audio tracks and the target audio sources are only stored and read back, and
    /// `texture` stays blank.
    /// </summary>
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        [SerializeField] private VideoSource m_DataSource = VideoSource.VideoClip;
        [SerializeField] private string m_Url = "";
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private bool m_Looping;
        [SerializeField] private float m_PlaybackSpeed = 1f;
        [SerializeField] private VideoAudioOutputMode m_AudioOutputMode = VideoAudioOutputMode.Direct;
        [SerializeField] private ushort m_ControlledAudioTrackCount = 1;
        [SerializeField] private bool[] m_EnabledAudioTracks = { true };
        [SerializeField] private AudioSource[] m_TargetAudioSources = new AudioSource[1];

        private bool _preparing;
        private bool _prepared;
        private bool _playWhenPrepared;
        private double _length;
        private long _frameCount;
        private int _width;
        private int _height;
        private Texture2D _texture;

        private bool _playing;
        private bool _paused;
        private bool _ticking;
        // While playing: the game time at which the position was _startPosition.
        private float _startTime;
        private double _startPosition;
        // While stopped or paused: the position.
        private double _position;

        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public event EventHandler loopPointReached;

        /// <summary>
        /// Unity also plays a VideoClip source on awake. Here an empty url skips play on awake, and
        /// a clip source is handled by Probe as a missing file, so it plays as a video of length 0.
        /// </summary>
        public VideoPlayer()
        {
            new AsyncOperation(() =>
            {
                if (m_PlayOnAwake && gameObject != null && isActiveAndEnabled && !string.IsNullOrEmpty(m_Url))
                {
                    Play();
                }
                return true;
            });
        }

        public VideoSource source
        {
            get { return m_DataSource; }
            set { m_DataSource = value; }
        }

        public string url
        {
            get { return m_Url; }
            set { m_Url = value ?? ""; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public bool isLooping
        {
            get { return m_Looping; }
            set { m_Looping = value; }
        }

        public VideoAudioOutputMode audioOutputMode
        {
            get { return m_AudioOutputMode; }
            set { m_AudioOutputMode = value; }
        }

        public ushort controlledAudioTrackCount
        {
            get { return m_ControlledAudioTrackCount; }
            set
            {
                m_ControlledAudioTrackCount = value;
                Array.Resize(ref m_EnabledAudioTracks, Math.Max((int)value, m_EnabledAudioTracks.Length));
                Array.Resize(ref m_TargetAudioSources, Math.Max((int)value, m_TargetAudioSources.Length));
            }
        }

        public void EnableAudioTrack(ushort trackIndex, bool enabled)
        {
            if (trackIndex >= m_EnabledAudioTracks.Length)
            {
                Array.Resize(ref m_EnabledAudioTracks, trackIndex + 1);
            }
            m_EnabledAudioTracks[trackIndex] = enabled;
        }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source)
        {
            if (trackIndex >= m_TargetAudioSources.Length)
            {
                Array.Resize(ref m_TargetAudioSources, trackIndex + 1);
            }
            m_TargetAudioSources[trackIndex] = source;
        }

        // ---- preparing ----

        public bool isPrepared
        {
            get { return _prepared; }
        }

        public Texture texture
        {
            get { return _texture; }
        }

        public float frameRate
        {
            // Unity reports the source's own frame rate. Here it is the file's average: 300 frames
            // over 10.0 s give 30. It is 0 before a probe, or when either the frame count or the
            // length is unknown.
            get { return _length > 0.0 && _frameCount > 0 ? (float)(_frameCount / _length) : 0f; }
        }

        public void Prepare()
        {
            if (_prepared || _preparing)
            {
                return;
            }
            _preparing = true;
            Probe();
            int frame = Time.frameCount;
            new AsyncOperation(() =>
            {
                if (Time.frameCount <= frame)
                {
                    return false;
                }
                FinishPrepare();
                return true;
            });
        }

        private void Probe()
        {
            _length = 0.0;
            _frameCount = 0;
            _width = 0;
            _height = 0;
            string path = m_Url;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring("file://".Length);
            }
            if (m_DataSource != VideoSource.Url || !File.Exists(path))
            {
                Debug.LogWarning("VideoPlayer: no video file at '" + m_Url + "'");
                return;
            }
            try
            {
                Mp4Info info = Mp4Info.Read(path);
                _length = info.Duration;
                _frameCount = info.FrameCount;
                _width = info.Width;
                _height = info.Height;
            }
            catch (Exception e)
            {
                Debug.LogWarning("VideoPlayer: could not read '" + path + "': " + e.Message);
            }
        }

        private void FinishPrepare()
        {
            if (!_preparing)
            {
                return;
            }
            _preparing = false;
            _prepared = true;
            bool sized = _width > 0 && _height > 0;
            _texture = new Texture2D(sized ? _width : 4, sized ? _height : 4);
            _texture.name = Path.GetFileNameWithoutExtension(m_Url);
            prepareCompleted?.Invoke(this);
            if (_playWhenPrepared)
            {
                _playWhenPrepared = false;
                Play();
            }
        }

        // ---- playing ----

        public bool isPlaying
        {
            get { return _playing && !_paused; }
        }

        public double time
        {
            get
            {
                if (!_playing || _paused)
                {
                    return _position;
                }
                double position = _startPosition + Math.Max(0f, Time.time - _startTime) * m_PlaybackSpeed;
                return Math.Min(position, _length);
            }
            // Unity seeks asynchronously and reports the result through seekCompleted. This stub
            // has no such event and moves the position at once, clamped to 0..length: a 10 s video
            // set to 12 lands on 10, and an unprepared one on 0.
            set
            {
                double position = Math.Max(0.0, Math.Min(value, _length));
                if (_playing && !_paused)
                {
                    Rebase(position);
                }
                else
                {
                    _position = position;
                }
            }
        }

        private void Rebase(double position)
        {
            if (_playing && !_paused)
            {
                _startPosition = position;
                _startTime = Time.time;
            }
        }

        // An unprepared player prepares first and starts once prepared.
        public void Play()
        {
            if (!_prepared)
            {
                _playWhenPrepared = true;
                Prepare();
                return;
            }
            if (_playing && !_paused)
            {
                return;
            }
            bool resuming = _playing && _paused;
            _playing = true;
            _paused = false;
            _startPosition = _position;
            _startTime = Time.time;
            if (!resuming)
            {
                started?.Invoke(this);
            }
            StartTicking();
        }

        public void Pause()
        {
            if (_playing && !_paused)
            {
                _position = time;
                _paused = true;
            }
        }

        // Stopping releases the prepared video, as in Unity: it must be prepared again.
        public void Stop()
        {
            _playing = false;
            _paused = false;
            _playWhenPrepared = false;
            _position = 0.0;
            _prepared = false;
            _preparing = false;
            _texture = null;
        }

        // Moves the position one frame on.
        public void StepForward()
        {
            float rate = frameRate;
            if (rate > 0f)
            {
                time = time + 1.0 / rate;
            }
        }

        // Each frame while playing: at the end, loopPointReached, then a new loop or the stop.
        private void StartTicking()
        {
            if (_ticking)
            {
                return;
            }
            _ticking = true;
            new AsyncOperation(() =>
            {
                if (!_playing || _destroyed)
                {
                    _ticking = false;
                    return true;
                }
                if (_paused)
                {
                    return false;
                }
                double position = _startPosition + Math.Max(0f, Time.time - _startTime) * m_PlaybackSpeed;
                if (position < _length)
                {
                    return false;
                }
                loopPointReached?.Invoke(this);
                if (m_Looping && _length > 0.0 && _playing)
                {
                    Rebase(position % _length);
                    return false;
                }
                if (_playing && !_paused)
                {
                    _playing = false;
                    _position = 0.0;
                }
                _ticking = _playing;
                return !_ticking;
            });
        }
    }
}
