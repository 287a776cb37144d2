// Stand-in for Unity's UnityEngine.Audio.AudioMixer: the mixer keeps the values set on its exposed
// parameters (no sound is mixed).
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
    }
}
