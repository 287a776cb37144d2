// Stand-in for Unity's AudioClip: a sound's name and length (its sample count over its sample
// rate), read from the sound file: WAV from its header, other formats (MP3, OGG, ...) through TagLib.
// No sound data is decoded.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Unity exposes samples, frequency and channels as public properties; in this stub they
        /// are private and only length is offered.
        /// </summary>
        private int _samples;
        private int _frequency = 44100;
        private int _channels = 2;

        // A blank (silent, zero-length) clip for a scene's reference.
        internal AudioClip()
        {
        }

        // The clip of a sound file; a null file gives a blank (silent, zero-length) clip.
        internal static AudioClip FromFile(string file, string name)
        {
            var clip = new AudioClip();
            clip.name = name ?? "";
            if (file == null)
            {
                return clip;
            }
            if (!File.Exists(file))
            {
                Debug.LogWarning("AudioClip: no file " + file);
                return clip;
            }
            try
            {
                if (!clip.ReadWav(file))
                {
                    clip.ReadTags(file);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("AudioClip: could not read " + file + ": " + e.Message);
            }
            return clip;
        }

        private bool ReadWav(string file)
        {
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                if (reader.BaseStream.Length < 12)
                {
                    return false;
                }
                string riff = Encoding.ASCII.GetString(reader.ReadBytes(4));
                reader.ReadInt32();
                string wave = Encoding.ASCII.GetString(reader.ReadBytes(4));
                if (riff != "RIFF" || wave != "WAVE")
                {
                    return false;
                }
                int bits = 16;
                int blockAlign = 0;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    long next = reader.BaseStream.Position + size + (size & 1);
                    if (id == "fmt ")
                    {
                        reader.ReadInt16();
                        _channels = reader.ReadInt16();
                        _frequency = reader.ReadInt32();
                        reader.ReadInt32();
                        blockAlign = reader.ReadInt16();
                        bits = reader.ReadInt16();
                    }
                    else if (id == "data")
                    {
                        int frame = blockAlign > 0 ? blockAlign : Math.Max(1, _channels * bits / 8);
                        long dataSize = Math.Min(size, reader.BaseStream.Length - reader.BaseStream.Position);
                        _samples = (int)(dataSize / frame);
                        return true;
                    }
                    reader.BaseStream.Position = next;
                }
                return true;
            }
        }

        private void ReadTags(string file)
        {
            using (TagLib.File media = TagLib.File.Create(file))
            {
                TagLib.Properties p = media.Properties;
                if (p.AudioSampleRate > 0)
                {
                    _frequency = p.AudioSampleRate;
                }
                if (p.AudioChannels > 0)
                {
                    _channels = p.AudioChannels;
                }
                _samples = (int)Math.Round(p.Duration.TotalSeconds * _frequency);
            }
        }

        public float length
        {
            get { return _frequency == 0 ? 0f : (float)_samples / _frequency; }
        }
    }
}
