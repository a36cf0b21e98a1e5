// Stand-in for UnityEngine.AudioClip (Unity engine).
using System;

namespace UnityEngine
{
    /// <summary>A sound. There is no audio output here: a clip only has a name and a length (0 for placeholders).</summary>
    public sealed class AudioClip : Object
    {
        private int m_Samples;
        private int m_Channels = 1;
        private int m_Frequency = 44100;

        /// <summary>A silent placeholder clip of length 0.</summary>
        public AudioClip()
        {
        }

        /// <summary>A silent placeholder clip of length 0 with the given name.</summary>
        public AudioClip(string name)
        {
            this.name = name;
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (channels <= 0) throw new ArgumentException("Number of channels must be greater than zero.");
            if (frequency <= 0) throw new ArgumentException("Frequency must be greater than zero.");
            if (lengthSamples < 0) throw new ArgumentException("Length must not be negative.");
            AudioClip clip = new AudioClip(name);
            clip.m_Samples = lengthSamples;
            clip.m_Channels = channels;
            clip.m_Frequency = frequency;
            return clip;
        }

        /// <summary>Length in seconds.</summary>
        public float length { get { return m_Samples / (float)m_Frequency; } }

        public int samples { get { return m_Samples; } }

        public int channels { get { return m_Channels; } }

        public int frequency { get { return m_Frequency; } }
    }
}
