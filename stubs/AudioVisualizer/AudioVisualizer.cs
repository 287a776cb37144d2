// Stand-in for the Audio Visualizer asset (namespace AudioVisualizer). AudioSampler is the scene's
// list of the audio sources the visualizers follow. No sound data is decoded here, so
// AudioEventListener hears its source's beats at a steady tempo (beatsPerMinute) of the source's
// playback position, and a PanelWaveform draws nothing: it holds its colours and, on Reset,
// passes them to the graphics under it (its panels), bottom to top.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace AudioVisualizer
{
    public class AudioSampler : MonoBehaviour
    {
        public static AudioSampler instance;

        public AudioSource[] audioSources = new AudioSource[0];

        private void Awake()
        {
            instance = this;
        }
    }

    public class AudioEventListener : MonoBehaviour
    {
        public UnityEvent OnBeat = new UnityEvent();

        // Which of AudioSampler.instance.audioSources to listen to.
        public int audioSource;

        public float beatsPerMinute = 120f;

        private AudioSource _heard;
        private float _lastTime;
        private int _lastBeat = -1;

        private void Update()
        {
            AudioSource source = Source();
            if (source == null || !source.isPlaying || beatsPerMinute <= 0f)
            {
                _heard = null;
                return;
            }
            float time = source.time;
            int beat = Mathf.FloorToInt(time * beatsPerMinute / 60f);
            // A new source, a restart or a loop starts counting again from where it plays now.
            if (source != _heard || time < _lastTime)
            {
                _heard = source;
                _lastBeat = time <= 0f ? -1 : beat - 1;
            }
            _lastTime = time;
            while (_lastBeat < beat)
            {
                _lastBeat++;
                OnBeat.Invoke();
            }
        }

        private AudioSource Source()
        {
            AudioSampler sampler = AudioSampler.instance;
            if (sampler == null || sampler.audioSources == null || audioSource < 0 || audioSource >= sampler.audioSources.Length)
            {
                return null;
            }
            return sampler.audioSources[audioSource];
        }
    }

    public class PanelWaveform : MonoBehaviour
    {
        public Color bottomColor = Color.white;
        public Color topColor = Color.white;

        // Which of AudioSampler.instance.audioSources the waveform shows.
        public int audioSource;

        public void Reset()
        {
            Graphic[] panels = GetComponentsInChildren<Graphic>(true);
            for (int i = 0; i < panels.Length; i++)
            {
                float t = panels.Length > 1 ? (float)i / (panels.Length - 1) : 0f;
                panels[i].color = Color.Lerp(bottomColor, topColor, t);
            }
        }
    }
}
