// Stand-in for UnityEngine.ParticleSystem (Unity engine).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A particle effect. There is no effect data here, so no particle is ever emitted; the system
    /// only keeps its play state (a looping system plays until stopped, as Unity's default does) and
    /// its time.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_Time;

        public bool isPlaying { get { return m_Playing && !m_Paused; } }

        public bool isPaused { get { return m_Paused; } }

        public bool isStopped { get { return !m_Playing && !m_Paused; } }

        public bool isEmitting { get { return isPlaying; } }

        public int particleCount { get { return 0; } }

        public float time
        {
            get { return m_Time; }
            set { m_Time = Mathf.Max(0f, value); }
        }

        private IEnumerable<ParticleSystem> Targets(bool withChildren)
        {
            if (!withChildren) return new ParticleSystem[] { this };
            return GetComponentsInChildren<ParticleSystem>(true);
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                if (!ps.m_Playing) ps.m_Time = 0f;
                ps.m_Playing = true;
                ps.m_Paused = false;
            }
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                ps.m_Paused = true;
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                ps.m_Playing = false;
                ps.m_Paused = false;
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
        }

        /// <summary>Moves the effect t seconds on and leaves it paused, as Unity does.</summary>
        public void Simulate(float t)
        {
            Simulate(t, true, true);
        }

        public void Simulate(float t, bool withChildren)
        {
            Simulate(t, withChildren, true);
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem ps in Targets(withChildren))
            {
                ps.m_Time = restart ? Mathf.Max(0f, t) : ps.m_Time + Mathf.Max(0f, t);
                ps.m_Playing = true;
                ps.m_Paused = true;
            }
        }
    }
}
