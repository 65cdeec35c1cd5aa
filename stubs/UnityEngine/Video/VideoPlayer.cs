// Stand-in for Unity's video player: nothing is shown, but preparing takes a frame and a playing clip reaches its end after its length in frames.
using System;
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public class VideoClip : Placeholder
    {
        public double length = 1.0;
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        static readonly List<VideoPlayer> s_Active = new List<VideoPlayer>();

        [SerializeField] VideoClip m_Clip;
        [NonSerialized] bool m_Prepared;
        [NonSerialized] bool m_Preparing;
        [NonSerialized] bool m_Playing;
        [NonSerialized] bool m_PlayWhenPrepared;
        [NonSerialized] int m_StartFrame;
        [NonSerialized] double m_Time;

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        public event ErrorEventHandler errorReceived;

        public VideoClip clip
        {
            get => m_Clip;
            set
            {
                if (m_Clip == value) return;
                m_Clip = value;
                m_Prepared = m_Preparing = m_Playing = false;
            }
        }

        public void Prepare()
        {
            if (m_Prepared || m_Preparing) return;
            m_Preparing = true;
            m_StartFrame = Time.frameCount;
            Track();
        }

        public void Play()
        {
            if (m_Playing) return;
            if (!m_Prepared)
            {
                m_PlayWhenPrepared = true;
                Prepare();
                return;
            }
            m_Playing = true;
            m_Time = 0;
            m_StartFrame = Time.frameCount;
            Track();
        }

        void Track()
        {
            if (!s_Active.Contains(this)) s_Active.Add(this);
            Engine.FrameUpdate -= Tick;
            Engine.FrameUpdate += Tick;
        }

        static void Tick()
        {
            foreach (var player in s_Active.ToArray())
            {
                if (player.m_Destroyed || !player.m_Preparing && !player.m_Playing)
                {
                    s_Active.Remove(player);
                    continue;
                }
                if (player.isActiveAndEnabled && Time.frameCount != player.m_StartFrame) Engine.Guard(player, player.Advance);
            }
        }

        void Advance()
        {
            if (m_Preparing)
            {
                m_Preparing = false;
                if (m_Clip == null)
                {
                    m_PlayWhenPrepared = false;
                    errorReceived?.Invoke(this, "VideoPlayer has no clip to prepare.");
                    return;
                }
                m_Prepared = true;
                prepareCompleted?.Invoke(this);
                if (m_PlayWhenPrepared && !m_Playing)
                {
                    m_PlayWhenPrepared = false;
                    Play();
                }
                return;
            }
            m_Time += Time.unscaledDeltaTime;
            if (m_Time + 1e-6 < m_Clip.length) return;
            // A playing clip always stops at its end here; Unity restarts it from the start when
            // isLooping is set.
            m_Playing = false;
            loopPointReached?.Invoke(this);
        }
    }
}
