// Stand-in for Unity's UnityEngine.Audio.AudioMixer and AudioMixerGroup: the mixer keeps the values
// set on its exposed parameters (no sound is mixed).
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        // A blank mixer for a scene's reference.
        internal AudioMixer()
        {
        }

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        // False for a parameter that was never set (its value is the mixer's own default).
        public bool GetFloat(string name, out float value)
        {
            return _values.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
        // A blank group for a scene's reference.
        internal AudioMixerGroup()
        {
        }
    }
}
