// Stand-in for Unity's timeline director: nothing is animated, but a played timeline runs for its duration in frames and then reports that it stopped.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        static readonly List<PlayableDirector> s_Playing = new List<PlayableDirector>();

        // How long the timeline runs, in seconds of game time; a prefab sets it as "duration".
        [SerializeField] double m_Duration = 1.0;
        [NonSerialized] bool m_Playing;
        [NonSerialized] int m_StartFrame;
        [NonSerialized] double m_Time;

        public event Action<PlayableDirector> stopped;

        public void Play()
        {
            m_Playing = true;
            m_Time = 0;
            m_StartFrame = Time.frameCount;
            if (!s_Playing.Contains(this)) s_Playing.Add(this);
            Engine.FrameUpdate -= Tick;
            Engine.FrameUpdate += Tick;
        }

        static void Tick()
        {
            foreach (var director in s_Playing.ToArray())
            {
                if (director.m_Destroyed || !director.m_Playing)
                {
                    s_Playing.Remove(director);
                    continue;
                }
                if (director.isActiveAndEnabled && Time.frameCount != director.m_StartFrame) Engine.Guard(director, director.Advance);
            }
        }

        void Advance()
        {
            m_Time += Time.deltaTime;
            if (m_Time + 1e-6 < m_Duration) return;
            m_Playing = false;
            s_Playing.Remove(this);
            stopped?.Invoke(this);
        }
    }
}
