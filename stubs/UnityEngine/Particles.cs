// Stand-in for Unity's ParticleSystem: no particles; it keeps its emission settings and is alive for `duration` game seconds after Play.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_Played;
        float m_PlayTime;

        /// <summary>
        /// This is a settable field here. In Unity, ParticleSystem.duration is read-only and is
        /// changed through the main module. Looping is also ignored, so IsAlive turns false once
        /// duration has passed even where a looping Unity system would still be alive.
        /// </summary>
        public float duration = 1f;

        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Played = true;
                ps.m_PlayTime = Time.time;
            }
        }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.m_Played && Time.time < ps.m_PlayTime + ps.duration)
                {
                    return true;
                }
            }
            return false;
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
        }
    }
}
