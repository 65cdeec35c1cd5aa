// Stand-in for DOTween's chained tween settings: callbacks, easing by curve and auto-kill.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // Called each time the tween moves.
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnUpdate = action;
            return t;
        }

        // The curve's key span is stretched over the tween's duration; a curve without keys leaves the tween linear.
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween
        {
            if (curve == null || curve.length == 0)
            {
                t.m_Ease = null;
                return t;
            }
            float from = curve[0].time;
            float span = curve[curve.length - 1].time - from;
            t.m_Ease = p => curve.Evaluate(from + span * p);
            return t;
        }

        // An auto-kill tween dies when it completes; otherwise it stays alive, at its end, until killed.
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.m_AutoKill = autoKillOnCompletion;
            return t;
        }
    }
}
