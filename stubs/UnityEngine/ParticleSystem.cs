// Stand-in for the Unity engine: ParticleSystem (a simple particle list: emission while playing, motion and ageing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every particle here starts at the transform's position and moves straight along
    /// transform.forward at startSpeed, with fixed size and colour. Unity's default cone shape
    /// spreads particles over random directions instead.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float lifetime { get; set; }
            public float startLifetime { get; set; }
            public float size { get; set; }
            public Color color { get; set; }
        }

        List<Particle> m_Particles = new List<Particle>();
        bool m_Playing, m_Controlled;
        float m_ToEmit;

        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public bool playOnAwake { get; set; } = true;
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;

        public int particleCount { get { return m_Particles.Count; } }

        public void Play() { m_Controlled = true; m_Playing = true; }

        /// Stops emitting; particles already out live on.
        public void Stop() { m_Controlled = true; m_Playing = false; }

        /// Copies the live particles into the array, at most its length; returns how many.
        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, m_Particles.Count);
            m_Particles.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles = new List<Particle>(particles);
            if (size < m_Particles.Count) m_Particles.RemoveRange(size, m_Particles.Count - size);
        }

        internal override void EngineStep(float deltaTime)
        {
            if (!m_Controlled && playOnAwake) Play();
            for (int i = m_Particles.Count - 1; i >= 0; i--)
            {
                Particle p = m_Particles[i];
                p.lifetime -= deltaTime;
                p.position += p.velocity * deltaTime;
                if (p.lifetime <= 0f) m_Particles.RemoveAt(i); else m_Particles[i] = p;
            }
            if (!m_Playing || !enableEmission) return;
            for (m_ToEmit += emissionRate * deltaTime; m_ToEmit >= 1f; m_ToEmit -= 1f)
            {
                Particle p = new Particle();
                p.position = transform.position;
                p.velocity = transform.forward * startSpeed;
                p.lifetime = p.startLifetime = startLifetime;
                p.size = startSize;
                p.color = startColor;
                m_Particles.Add(p);
            }
        }
    }
}
