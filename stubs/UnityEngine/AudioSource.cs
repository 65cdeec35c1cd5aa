// Stand-in for Unity's AudioSource: no sound is made, but playback state and position advance with the frames (at the pitch's speed, in unscaled time), stopping or wrapping at the clip's length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> s_Busy = new List<AudioSource>();

        [SerializeField] internal AudioClip m_Clip;
        [SerializeField] internal float m_Volume = 1f;
        [SerializeField] internal float m_Pitch = 1f;
        [SerializeField] internal bool m_Loop;
        [SerializeField] internal bool m_Mute;
        [SerializeField] internal bool m_PlayOnAwake = true;
        [NonSerialized] bool m_Playing;
        [NonSerialized] bool m_Paused;
        [NonSerialized] float m_Time;
        [NonSerialized] readonly List<float> m_OneShots = new List<float>();

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = Mathf.Clamp(value, -3f, 3f); }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool mute { get => m_Mute; set => m_Mute = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }

        // True while the clip plays (not while paused) or a one-shot is still sounding.
        public bool isPlaying => m_Playing && !m_Paused || m_OneShots.Count > 0;

        public void Play()
        {
            if (m_Clip == null || !CanPlay()) return;
            m_Playing = true;
            m_Paused = false;
            m_Time = 0f;
            Track();
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
            m_OneShots.Clear();
        }

        public void Pause()
        {
            if (m_Playing) m_Paused = true;
        }

        public void UnPause()
        {
            if (m_Playing && m_Paused && CanPlay()) m_Paused = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !CanPlay()) return;
            m_OneShots.Add(clip.length);
            Track();
        }

        bool CanPlay()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        void Track()
        {
            if (!s_Busy.Contains(this)) s_Busy.Add(this);
        }

        // As in Unity, an enabled source with playOnAwake starts its clip, and a disabled one falls silent.
        void OnEnable()
        {
            if (m_PlayOnAwake) Play();
        }

        void OnDisable() => Stop();

        void Advance(float seconds)
        {
            float step = seconds * Math.Abs(m_Pitch);
            for (int i = m_OneShots.Count - 1; i >= 0; i--)
            {
                m_OneShots[i] -= step;
                if (m_OneShots[i] <= 0f) m_OneShots.RemoveAt(i);
            }
            if (!m_Playing || m_Paused) return;
            float length = m_Clip == null ? 0f : m_Clip.length;
            m_Time += step;
            if (m_Time < length) return;
            if (m_Loop && length > 0f) m_Time %= length;
            else Stop();
        }

        // Called by the frame loop once a frame with the real time that passed.
        internal static void AdvanceAll(float seconds)
        {
            foreach (var source in s_Busy.ToArray())
            {
                if (!source.m_Destroyed && !source.isActiveAndEnabled) source.Stop();
                if (!source.m_Destroyed) source.Advance(seconds);
                if (source.m_Destroyed || !source.m_Playing && source.m_OneShots.Count == 0) s_Busy.Remove(source);
            }
        }
    }
}
