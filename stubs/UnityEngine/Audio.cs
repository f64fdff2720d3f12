// Stand-in for Unity's audio types (AudioClip, AudioSource, AudioListener): no sound is output; playback state follows game time and clip length.
using System;

namespace UnityEngine
{
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

    public sealed class AudioClip : Object
    {
        internal int m_Samples;
        internal int m_Frequency = 44100;
        [NonSerialized] AudioDataLoadState m_LoadState = AudioDataLoadState.Loaded;

        internal AudioClip() { }

        public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
        public AudioDataLoadState loadState { get { return m_LoadState; } }
        public bool LoadAudioData() { m_LoadState = AudioDataLoadState.Loaded; return true; }
        public bool UnloadAudioData() { m_LoadState = AudioDataLoadState.Unloaded; return true; }
    }

    public sealed class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f;
        float m_SpatialBlend;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;

        // Playback runs on unscaled game time (audio ignores Time.timeScale).
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_StartAt;
        [NonSerialized] float m_OneShotEnd = float.NegativeInfinity;

        public AudioClip clip { get { return m_Clip; } set { if (m_Clip != value) { m_Clip = value; m_Playing = false; } } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = Mathf.Clamp01(value); } }

        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled) return false;
                float now = Time.unscaledTime;
                if (now < m_OneShotEnd) return true;
                if (!m_Playing || m_Clip == null) return false;
                if (loop || now < m_StartAt) return true;
                return now - m_StartAt < m_Clip.length;
            }
        }

        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay)
        {
            if (!isActiveAndEnabled || m_Clip == null) return;
            m_Playing = true;
            m_StartAt = Time.unscaledTime + Math.Max(0f, delay);
        }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        /// <summary>
        /// volumeScale is ignored here, unlike Unity, which plays the clip at volume times
        /// volumeScale; only the one-shot's end time is kept.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!isActiveAndEnabled || clip == null) return;
            m_OneShotEnd = Math.Max(m_OneShotEnd, Time.unscaledTime + clip.length);
        }
        public void Stop() { m_Playing = false; m_OneShotEnd = float.NegativeInfinity; }

        // Unity starts a playOnAwake source when it becomes active and stops any source that is disabled.
        void OnEnable() { if (playOnAwake && m_Clip != null) Play(); }
        void OnDisable() { Stop(); }
    }

    public sealed class AudioListener : Behaviour
    {
        static float s_Volume = 1f;
        public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }
        /// <summary>
        /// Setting pause here changes nothing else: isPlaying keeps following time, unlike Unity,
        /// where it pauses every source that does not ignore listener pause.
        /// </summary>
        public static bool pause { get; set; }
    }
}
