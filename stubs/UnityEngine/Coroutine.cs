// Stand-in for Unity's coroutines and yield instructions, resumed by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Update, EndOfFrame }

        readonly MonoBehaviour m_Owner;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        float m_WaitUntil;
        int m_StartFrame;

        internal IEnumerator Routine { get; }
        internal bool IsDone { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            Routine = routine;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            IsDone = true;
            m_Owner.m_Coroutines.Remove(this);
        }

        bool Waiting(Phase phase)
        {
            switch (m_Wait)
            {
                case null:
                    return phase != Phase.Update || Time.frameCount == m_StartFrame;
                case WaitForEndOfFrame _:
                    return phase != Phase.EndOfFrame;
                case WaitForSeconds _:
                    return phase != Phase.Update || Time.time + 1e-5f < m_WaitUntil;
                case CustomYieldInstruction custom:
                    return phase != Phase.Update || custom.keepWaiting;
                case Coroutine co:
                    return phase != Phase.Update || !co.IsDone;
                case AsyncOperation op:
                    return phase != Phase.Update || !op.isDone;
                default:
                    return phase != Phase.Update || Time.frameCount == m_StartFrame;
            }
        }

        internal void Advance(Phase phase, bool first)
        {
            if (IsDone) return;
            if (m_Owner.m_Destroyed)
            {
                Stop();
                return;
            }
            if (!first && Waiting(phase)) return;
            m_Wait = null;
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e, m_Owner);
                    Stop();
                    return;
                }
                if (IsDone) return;
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = current;
                m_StartFrame = Time.frameCount;
                if (current is WaitForSeconds wfs) m_WaitUntil = Time.time + wfs.Seconds;
                if (current is Coroutine co && co.IsDone) continue;
                if (current is AsyncOperation op && op.isDone && phase == Phase.Update && !first) continue;
                return;
            }
            Stop();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_Until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (m_Until < 0f) m_Until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup + 1e-5f < m_Until) return true;
                m_Until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        public bool isDone => m_IsDone;
        public float progress => m_IsDone ? 1f : m_Progress;
        public bool allowSceneActivation { get; set; } = true;

        internal void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            m_Progress = 1f;
        }
    }
}
