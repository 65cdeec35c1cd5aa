// Stand-in for the Spine runtime's AnimationState and TrackEntry: each track plays a named animation for its duration and raises complete and event callbacks as its time passes.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        // Times within this of a key or an end count as reaching it, so float steps (60 x 1/60) land on whole seconds.
        const float Epsilon = 1e-5f;

        readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();
        // Complete when e is null, else the event key e.
        readonly List<(TrackEntry entry, Event e)> m_Queue = new List<(TrackEntry, Event)>();
        bool m_Draining;

        public AnimationState(AnimationStateData data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public AnimationStateData Data { get; }
        public float TimeScale { get; set; } = 1f;

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public TrackEntry GetCurrent(int trackIndex) => trackIndex >= 0 && trackIndex < m_Tracks.Count ? m_Tracks[trackIndex] : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) => SetAnimation(trackIndex, Find(animationName), loop);

        // Replaces the track's entry, and the entries queued after it, at once.
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            var entry = new TrackEntry(trackIndex, animation, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) => AddAnimation(trackIndex, Find(animationName), loop, delay);

        // Queues after the track's last entry. The delay counts on the previous entry's track time;
        // zero or less means from the end of its current loop (or of its animation), plus the delay.
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            var last = GetCurrent(trackIndex);
            if (last == null)
            {
                var first = new TrackEntry(trackIndex, animation, loop) { Delay = Math.Max(0f, delay) };
                SetCurrent(trackIndex, first);
                return first;
            }
            while (last.Next != null) last = last.Next;
            var entry = new TrackEntry(trackIndex, animation, loop);
            if (delay <= 0f) delay += EndOfCycle(last);
            entry.Delay = Math.Max(0f, delay);
            last.Next = entry;
            return entry;
        }

        // Drops the current entry and the queued ones; the track is then empty.
        public void ClearTrack(int trackIndex)
        {
            if (GetCurrent(trackIndex) != null) m_Tracks[trackIndex] = null;
        }

        public void ClearTracks()
        {
            for (int i = 0; i < m_Tracks.Count; i++) ClearTrack(i);
        }

        // Advances every track by the delta (scaled by TimeScale), then raises what the time passed.
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                var entry = m_Tracks[i];
                if (entry == null) continue;
                float step = delta;
                if (entry.Delay > 0f)
                {
                    entry.Delay -= step;
                    if (entry.Delay > 0f) continue;
                    step = -entry.Delay;
                    entry.Delay = 0f;
                }
                entry.TrackTime += step;
                Run(entry);
            }
            Drain();
        }

        Animation Find(string animationName)
        {
            var animation = Data.SkeletonData.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            return animation;
        }

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (m_Tracks.Count <= trackIndex) m_Tracks.Add(null);
            m_Tracks[trackIndex] = entry;
        }

        static float EndOfCycle(TrackEntry entry)
        {
            float duration = entry.Animation.Duration;
            if (duration <= 0f) return entry.TrackTime;
            if (entry.Loop) return duration * ((float)Math.Floor((entry.TrackTime + Epsilon) / duration) + 1f);
            return Math.Max(duration, entry.TrackTime);
        }

        // Queues the entry's events and completions up to its track time, then hands over to the queued entry when that one is due.
        void Run(TrackEntry entry)
        {
            while (true)
            {
                var next = entry.Next;
                bool due = next != null && entry.TrackTime + Epsilon >= next.Delay;
                Pass(entry, due ? Math.Min(next.Delay, entry.TrackTime) : entry.TrackTime);
                if (!due) return;
                float over = Math.Max(0f, entry.TrackTime - next.Delay);
                entry.Next = null;
                next.Delay = 0f;
                next.TrackTime = over;
                SetCurrent(entry.TrackIndex, next);
                entry = next;
            }
        }

        // Events keyed in (last time, time] and Complete at each end of the animation passed (every loop when looping).
        void Pass(TrackEntry entry, float time)
        {
            float from = entry.m_LastTime;
            entry.m_LastTime = time;
            if (time <= from) return;
            float duration = entry.Animation.Duration;
            if (duration <= 0f)
            {
                if (from < 0f || entry.Loop) m_Queue.Add((entry, null));
                return;
            }
            float low = from + Epsilon, high = time + Epsilon;
            int first = entry.Loop ? (int)Math.Floor(Math.Max(low, 0f) / duration) : 0;
            int last = entry.Loop ? (int)Math.Floor(high / duration) : 0;
            for (int cycle = first; cycle <= last; cycle++)
            {
                float start = cycle * duration;
                foreach (var key in entry.Animation.Keys)
                {
                    if (key.Time > duration) break;
                    float at = start + key.Time;
                    if (at > low && at <= high) m_Queue.Add((entry, key));
                }
                float end = start + duration;
                if (end > low && end <= high) m_Queue.Add((entry, null));
            }
        }

        // Calls the listeners in the order things happened, the entry's own before the state's. What listeners cause meanwhile is queued behind.
        void Drain()
        {
            if (m_Draining) return;
            m_Draining = true;
            try
            {
                for (int i = 0; i < m_Queue.Count; i++)
                {
                    var (entry, e) = m_Queue[i];
                    if (e == null)
                    {
                        entry.OnComplete();
                        Complete?.Invoke(entry);
                    }
                    else Event?.Invoke(entry, e);
                }
            }
            finally
            {
                m_Queue.Clear();
                m_Draining = false;
            }
        }
    }

    public class TrackEntry
    {
        internal float m_LastTime = -1f;

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public Animation Animation { get; }
        public int TrackIndex { get; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        // While current: seconds before the track time starts. While queued: the previous entry's track time at which this one takes over.
        public float Delay { get; set; }
        // Kept only: animations are not blended.
        public float MixDuration { get; set; }
        public TrackEntry Next { get; internal set; }

        public float AnimationTime
        {
            get
            {
                float end = Animation.Duration;
                if (!Loop) return Math.Min(TrackTime, end);
                return end > 0f ? TrackTime % end : 0f;
            }
        }

        public event AnimationState.TrackEntryDelegate Complete;

        internal void OnComplete() => Complete?.Invoke(this);

        public override string ToString() => Animation.Name;
    }
}
