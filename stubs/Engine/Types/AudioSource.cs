// Stand-in for UnityEngine.AudioSource (Unity engine).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Plays an AudioClip. Nothing is heard here; isPlaying follows the clip's length in real time,
    /// so a silent placeholder clip (length 0) stops as soon as it starts.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private float m_Volume = 1f;
        private float m_Pitch = 1f;
        private bool m_Loop;
        private bool m_Mute;
        private float m_SpatialBlend;

        private bool m_Started;
        private bool m_Paused;
        private float m_StartTime;
        private float m_PausedAt;
        private float m_OneShotsEnd = float.NegativeInfinity;

        private static float Now
        {
            get { return Time.realtimeSinceStartup; }
        }

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = Mathf.Clamp(value, -3f, 3f); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public float spatialBlend
        {
            get { return m_SpatialBlend; }
            set { m_SpatialBlend = Mathf.Clamp01(value); }
        }

        private float ClipSeconds
        {
            get
            {
                if (m_Clip == null || m_Pitch == 0f) return 0f;
                return m_Clip.length / Math.Abs(m_Pitch);
            }
        }

        // Seconds since the clip started (negative while a PlayDelayed delay runs).
        private float Elapsed
        {
            get { return (m_Paused ? m_PausedAt : Now) - m_StartTime; }
        }

        public bool isPlaying
        {
            get
            {
                if (Now < m_OneShotsEnd) return true;
                if (!m_Started || m_Paused || m_Clip == null || m_Clip.length <= 0f) return false;
                if (m_Loop) return true;
                return Elapsed < ClipSeconds;
            }
        }

        /// <summary>Playback position in the clip, in seconds.</summary>
        public float time
        {
            get
            {
                if (!m_Started || m_Clip == null || m_Clip.length <= 0f) return 0f;
                float t = Math.Max(0f, Elapsed) * Math.Abs(m_Pitch);
                if (m_Loop) return t % m_Clip.length;
                return Math.Min(t, m_Clip.length);
            }
            set
            {
                if (m_Clip == null || m_Clip.length <= 0f || m_Pitch == 0f) return;
                float t = Mathf.Clamp(value, 0f, m_Clip.length);
                m_StartTime = (m_Paused ? m_PausedAt : Now) - t / Math.Abs(m_Pitch);
            }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            if (m_Clip == null) return;
            m_Started = true;
            m_Paused = false;
            m_StartTime = Now + Math.Max(0f, delay);
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>
        /// volumeScale is ignored in this stub, and so is the source's volume; Unity scales the one
        /// shot's loudness by both.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || clip.length <= 0f || m_Pitch == 0f) return;
            m_OneShotsEnd = Math.Max(m_OneShotsEnd, Now + clip.length / Math.Abs(m_Pitch));
        }

        public void Stop()
        {
            m_Started = false;
            m_Paused = false;
            m_OneShotsEnd = float.NegativeInfinity;
        }

        public void Pause()
        {
            if (!m_Started || m_Paused) return;
            m_Paused = true;
            m_PausedAt = Now;
        }

        public void UnPause()
        {
            if (!m_Paused) return;
            m_StartTime += Now - m_PausedAt;
            m_Paused = false;
        }
    }
}
