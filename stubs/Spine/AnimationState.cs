// Stand-in for the Spine runtime's AnimationState and TrackEntry: each track plays a named animation for its duration and raises start, interrupt, end, dispose, complete and event callbacks as its time passes.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        enum Kind { Start, Interrupt, End, Dispose, Complete, Event }

        // Times within this of a key or an end count as reaching it, so float steps (60 x 1/60) land on whole seconds.
        const float Epsilon = 1e-5f;

        readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();
        readonly List<(Kind kind, TrackEntry entry, Event e)> m_Queue = new List<(Kind, TrackEntry, Event)>();
        bool m_Draining;

        public AnimationState(AnimationStateData data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public AnimationStateData Data { get; }
        public float TimeScale { get; set; } = 1f;

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Interrupt;
        public event TrackEntryDelegate End;
        public event TrackEntryDelegate Dispose;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public TrackEntry GetCurrent(int trackIndex) => trackIndex >= 0 && trackIndex < m_Tracks.Count ? m_Tracks[trackIndex] : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) => SetAnimation(trackIndex, Find(animationName), loop);

        // Replaces the track's entry at once: the old one is interrupted and ended, its queued entries disposed. Start follows on the next update.
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            var old = GetCurrent(trackIndex);
            var entry = new TrackEntry(trackIndex, animation, loop, Data.GetMix(old?.Animation, animation));
            SetCurrent(trackIndex, entry);
            if (old != null) Finish(old, true);
            Drain();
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
                var first = new TrackEntry(trackIndex, animation, loop, Data.GetMix(null, animation)) { Delay = Math.Max(0f, delay) };
                SetCurrent(trackIndex, first);
                return first;
            }
            while (last.Next != null) last = last.Next;
            var entry = new TrackEntry(trackIndex, animation, loop, Data.GetMix(last.Animation, animation));
            if (delay <= 0f) delay += EndOfCycle(last);
            entry.Delay = Math.Max(0f, delay);
            last.Next = entry;
            return entry;
        }

        // Ends the current entry and disposes the queued ones; the track is then empty.
        public void ClearTrack(int trackIndex)
        {
            var entry = GetCurrent(trackIndex);
            if (entry == null) return;
            m_Tracks[trackIndex] = null;
            Finish(entry, false);
            Drain();
        }

        public void ClearTracks()
        {
            for (int i = 0; i < m_Tracks.Count; i++) ClearTrack(i);
        }

        // Advances every track by the delta (scaled by TimeScale and each entry's TimeScale), then raises what the time passed.
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                var entry = m_Tracks[i];
                if (entry == null) continue;
                Begin(entry);
                float step = delta * entry.TimeScale;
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

        // Raises what is pending without advancing time, e.g. after a TrackTime was set. True when some track plays.
        public bool Apply(Skeleton skeleton)
        {
            bool applied = false;
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                var entry = m_Tracks[i];
                if (entry == null) continue;
                applied = true;
                Begin(entry);
                Run(entry);
            }
            Drain();
            return applied;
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
            float duration = entry.AnimationEnd;
            if (duration <= 0f) return entry.TrackTime;
            if (entry.Loop) return duration * ((float)Math.Floor((entry.TrackTime + Epsilon) / duration) + 1f);
            return Math.Max(duration, entry.TrackTime);
        }

        void Begin(TrackEntry entry)
        {
            if (entry.m_Started) return;
            entry.m_Started = true;
            m_Queue.Add((Kind.Start, entry, null));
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
                Finish(entry, true);
                Begin(next);
                entry = next;
            }
        }

        // Events keyed in (last time, time] and Complete at each end of the animation passed (every loop when looping).
        void Pass(TrackEntry entry, float time)
        {
            float from = entry.m_LastTime;
            entry.m_LastTime = time;
            if (time <= from) return;
            float duration = entry.AnimationEnd;
            if (duration <= 0f)
            {
                if (from < 0f || entry.Loop) m_Queue.Add((Kind.Complete, entry, null));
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
                    if (at > low && at <= high) m_Queue.Add((Kind.Event, entry, key));
                }
                float end = start + duration;
                if (end > low && end <= high) m_Queue.Add((Kind.Complete, entry, null));
            }
        }

        // Ends an entry that left its track (Start first if it never got one) and disposes it and its queue.
        void Finish(TrackEntry entry, bool interrupted)
        {
            Begin(entry);
            if (interrupted) m_Queue.Add((Kind.Interrupt, entry, null));
            m_Queue.Add((Kind.End, entry, null));
            m_Queue.Add((Kind.Dispose, entry, null));
            for (var queued = entry.Next; queued != null; queued = queued.Next) m_Queue.Add((Kind.Dispose, queued, null));
            entry.Next = null;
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
                    var (kind, entry, e) = m_Queue[i];
                    switch (kind)
                    {
                        case Kind.Start: entry.OnStart(); Start?.Invoke(entry); break;
                        case Kind.Interrupt: entry.OnInterrupt(); Interrupt?.Invoke(entry); break;
                        case Kind.End: entry.OnEnd(); End?.Invoke(entry); break;
                        case Kind.Dispose: entry.OnDispose(); Dispose?.Invoke(entry); break;
                        case Kind.Complete: entry.OnComplete(); Complete?.Invoke(entry); break;
                        case Kind.Event: entry.OnEvent(e); Event?.Invoke(entry, e); break;
                    }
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
        internal bool m_Started;
        internal float m_LastTime = -1f;

        internal TrackEntry(int trackIndex, Animation animation, bool loop, float mixDuration)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
            MixDuration = mixDuration;
            AnimationEnd = animation.Duration;
        }

        public Animation Animation { get; }
        public int TrackIndex { get; }
        public bool Loop { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float TrackTime { get; set; }
        // While current: seconds before the track time starts. While queued: the previous entry's track time at which this one takes over.
        public float Delay { get; set; }
        // The time Complete is raised at, the animation's duration unless set.
        public float AnimationEnd { get; set; }
        // Kept only: animations are not blended.
        public float MixDuration { get; set; }
        public TrackEntry Next { get; internal set; }

        public float AnimationTime
        {
            get
            {
                if (!Loop) return Math.Min(TrackTime, AnimationEnd);
                return AnimationEnd > 0f ? TrackTime % AnimationEnd : 0f;
            }
        }

        public bool IsComplete => TrackTime >= AnimationEnd;

        public event AnimationState.TrackEntryDelegate Start;
        public event AnimationState.TrackEntryDelegate Interrupt;
        public event AnimationState.TrackEntryDelegate End;
        public event AnimationState.TrackEntryDelegate Dispose;
        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryEventDelegate Event;

        internal void OnStart() => Start?.Invoke(this);
        internal void OnInterrupt() => Interrupt?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);
        internal void OnDispose() => Dispose?.Invoke(this);
        internal void OnComplete() => Complete?.Invoke(this);
        internal void OnEvent(Event e) => Event?.Invoke(this, e);

        public override string ToString() => Animation.Name;
    }
}
