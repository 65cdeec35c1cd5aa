// Stand-in for DOTween's tweens: Tween, Tweener (one value driven from its start to an end value) and Sequence (a timeline of tweens).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal TweenCallback m_OnUpdate;
        internal Func<float, float> m_Ease;
        internal bool m_AutoKill = true;
        internal bool m_Killed;
        internal bool m_Completed;
        internal float m_Elapsed;
        internal Sequence m_Owner;
        internal UnityEngine.Object m_Target;

        internal abstract float Duration { get; }

        // Moves to the given time (clamped to the duration) and applies the values found there.
        internal abstract void Goto(float time);

        internal bool TargetGone => !ReferenceEquals(m_Target, null) && m_Target == null;

        internal void Advance(float deltaTime)
        {
            Goto(m_Elapsed + deltaTime);
            if (!m_Killed && m_Elapsed >= Duration) Finish();
        }

        // The end was reached: onComplete runs, then a free-standing auto-kill tween dies.
        internal void Finish()
        {
            m_Completed = true;
            onComplete?.Invoke();
            if (m_AutoKill && m_Owner == null) MarkKilled();
        }

        internal virtual void MarkKilled() => m_Killed = true;

        // Jumps to the end value and calls onComplete; a tween whose target is gone is only killed.
        public void Complete()
        {
            if (m_Killed || m_Completed) return;
            if (TargetGone)
            {
                MarkKilled();
                return;
            }
            Goto(Duration);
            if (!m_Killed) Finish();
        }

        // A killed tween stops where it is and never calls onComplete (unless completed first).
        public void Kill(bool complete = false)
        {
            if (m_Killed) return;
            if (complete) Complete();
            MarkKilled();
        }

        // Tweens start playing on their own when made (and nothing here pauses them), so there is nothing left to start.
        public void Play() { }
    }

    public class Tweener : Tween
    {
        readonly float m_Duration;
        readonly Func<Action<float>> m_Startup;
        Action<float> m_Apply;

        // startup runs when the tween first moves: it reads the start value and returns the setter of an eased 0..1 position.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup, bool eased = true)
        {
            m_Target = target;
            m_Duration = Math.Max(0f, duration);
            m_Startup = startup;
            if (eased) m_Ease = OutQuad;
            DOTween.Add(this);
        }

        static float OutQuad(float t) => 1f - (1f - t) * (1f - t);

        internal override float Duration => m_Duration;

        internal override void Goto(float time)
        {
            m_Apply ??= m_Startup();
            m_Elapsed = Mathf.Clamp(time, 0f, m_Duration);
            float t = m_Duration > 0f ? m_Elapsed / m_Duration : 1f;
            m_Apply(m_Ease == null ? t : m_Ease(t));
            m_OnUpdate?.Invoke();
        }
    }

    // Tweens placed in a sequence are driven by it alone; each starts at its own time on the sequence's timeline.
    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float start)> m_Items = new List<(Tween, float)>();
        float m_Duration;
        float m_LastStart;

        internal Sequence() => DOTween.Add(this);

        internal override float Duration => m_Duration;

        // After everything already in the sequence.
        public Sequence Append(Tween t) => Place(t, m_Duration);

        // Together with the tween placed last.
        public Sequence Join(Tween t) => Place(t, m_LastStart);

        Sequence Place(Tween t, float at)
        {
            if (t == null || t == this || t.m_Killed || t.m_Owner != null || m_Killed) return this;
            t.m_Owner = this;
            m_Items.Add((t, at));
            m_LastStart = at;
            m_Duration = Math.Max(m_Duration, at + t.Duration);
            return this;
        }

        internal override void Goto(float time)
        {
            m_Elapsed = Mathf.Clamp(time, 0f, m_Duration);
            float at = m_Ease == null || m_Duration <= 0f ? m_Elapsed : m_Ease(m_Elapsed / m_Duration) * m_Duration;
            foreach (var (tween, start) in m_Items.ToArray())
            {
                if (m_Killed) return;
                if (tween.m_Killed || tween.m_Completed || at < start) continue;
                if (tween.TargetGone)
                {
                    tween.MarkKilled();
                    continue;
                }
                tween.Goto(at - start);
                if (!tween.m_Killed && tween.m_Elapsed >= tween.Duration) tween.Finish();
            }
            m_OnUpdate?.Invoke();
        }

        internal override void MarkKilled()
        {
            base.MarkKilled();
            foreach (var (tween, _) in m_Items) if (!tween.m_Killed) tween.MarkKilled();
        }
    }
}
