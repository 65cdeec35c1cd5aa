// Stand-in for DOTween's manager: keeps the running tweens and advances them once a frame through the engine's frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        // A new run of the engine forgets the old run's tweens.
        static DOTween() => Engine.Resetting += s_Tweens.Clear;

        public static Sequence Sequence() => new Sequence();

        internal static void Add(Tween t)
        {
            s_Tweens.Add(t);
            Engine.FrameUpdate -= Update;
            Engine.FrameUpdate += Update;
        }

        // Kills the free-standing tweens made from the component (or aimed at its game object); returns how many.
        internal static int Kill(Component target, bool complete)
        {
            int count = 0;
            foreach (var t in s_Tweens.ToArray())
            {
                if (t.m_Killed || t.m_Owner != null) continue;
                if (!ReferenceEquals(t.m_Target, target) && !ReferenceEquals(t.m_Target, target.gameObject)) continue;
                t.Kill(complete);
                count++;
            }
            return count;
        }

        static void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (var t in s_Tweens.ToArray())
            {
                if (t.m_Killed || t.m_Completed || t.m_Owner != null) continue;
                if (t.TargetGone)
                {
                    t.MarkKilled();
                    continue;
                }
                Engine.Guard(t.m_Target, () => t.Advance(deltaTime));
            }
            s_Tweens.RemoveAll(t => t.m_Killed || t.m_Owner != null);
        }
    }
}
