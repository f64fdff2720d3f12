// Stand-in for UnityEngine.ParticleSystem: no particles are drawn; it keeps its playing state (looping, as Unity's default system).
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [NonSerialized] bool m_Playing;

        public bool isPlaying { get { return m_Playing && gameObject != null && gameObject.activeInHierarchy; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = true;
            else m_Playing = true;
        }
        public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.m_Playing = false; }
    }
}
