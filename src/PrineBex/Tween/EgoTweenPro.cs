using System.Collections.Generic;
using UnityEngine;

namespace PrineBex.Tween
{
    /// <summary>
    /// 代码补间入口：补间组件挂在目标物体上，每个物体每种 TweenClassType 一个（新的补间替换旧的），创建后立即播放
    /// </summary>
    public static class EgoTweenPro
    {
        #region 创建

        public static FloatTweener To(GameObject go, float duration, float start, float end, DOSetter<float> setter, TweenClassType type)
        {
            // Begin creates or reuses the tweener and starts it playing before it returns.
            return Begin<FloatTweener, float>(go, duration, start, end, setter, type);
        }

        public static IntTweener To(GameObject go, float duration, int start, int end, DOSetter<int> setter, TweenClassType type)
        {
            return Begin<IntTweener, int>(go, duration, start, end, setter, type);
        }

        public static Vector2Tweener To(GameObject go, float duration, Vector2 start, Vector2 end, DOSetter<Vector2> setter, TweenClassType type)
        {
            // Begin may reuse a component already on the object, which keeps its old options.
            // Resetting here clears them, so options must be set after this call.
            Vector2Tweener tweener = Begin<Vector2Tweener, Vector2>(go, duration, start, end, setter, type);
            tweener.plugOptions.Reset();
            return tweener;
        }

        public static Vector3Tweener To(GameObject go, float duration, Vector3 start, Vector3 end, DOSetter<Vector3> setter, TweenClassType type)
        {
            Vector3Tweener tweener = Begin<Vector3Tweener, Vector3>(go, duration, start, end, setter, type);
            tweener.plugOptions.Reset();
            return tweener;
        }

        public static ColorTweener To(GameObject go, float duration, Color start, Color end, DOSetter<Color> setter, TweenClassType type)
        {
            ColorTweener tweener = Begin<ColorTweener, Color>(go, duration, start, end, setter, type);
            tweener.plugOptions.Reset();
            return tweener;
        }

        /// <summary>
        /// 透明度补间：终点为起始颜色换上 endAlpha
        /// </summary>
        public static ColorTweener To(GameObject go, float duration, Color start, float endAlpha, DOSetter<Color> setter, TweenClassType type)
        {
            // RGB is the same at both ends, so a plain color lerp changes only alpha.
            Color end = start;
            end.a = endAlpha;
            return To(go, duration, start, end, setter, type);
        }

        public static RectTweener To(GameObject go, float duration, Rect start, Rect end, DOSetter<Rect> setter, TweenClassType type)
        {
            return Begin<RectTweener, Rect>(go, duration, start, end, setter, type);
        }

        public static QuaternionTweener To(GameObject go, float duration, Quaternion start, Quaternion end, DOSetter<Quaternion> setter, TweenClassType type)
        {
            return Begin<QuaternionTweener, Quaternion>(go, duration, start, end, setter, type);
        }

        public static Color2Tweener To(GameObject go, float duration, Color2 start, Color2 end, DOSetter<Color2> setter, TweenClassType type)
        {
            return Begin<Color2Tweener, Color2>(go, duration, start, end, setter, type);
        }

        /// <summary>
        /// 按值类型选择上面对应的补间
        /// </summary>
        public static EgoTweener To<T>(GameObject go, float duration, T start, T end, DOSetter<T> setter, TweenClassType type)
        {
            // Dispatch is on the setter's runtime type, and T must match exactly. Any other type,
            // or a null setter, falls through to the exception.
            switch (setter)
            {
                case DOSetter<float> s: return To(go, duration, (float)(object)start, (float)(object)end, s, type);
                case DOSetter<int> s: return To(go, duration, (int)(object)start, (int)(object)end, s, type);
                case DOSetter<Vector2> s: return To(go, duration, (Vector2)(object)start, (Vector2)(object)end, s, type);
                case DOSetter<Vector3> s: return To(go, duration, (Vector3)(object)start, (Vector3)(object)end, s, type);
                case DOSetter<Color> s: return To(go, duration, (Color)(object)start, (Color)(object)end, s, type);
                case DOSetter<Rect> s: return To(go, duration, (Rect)(object)start, (Rect)(object)end, s, type);
                case DOSetter<Quaternion> s: return To(go, duration, (Quaternion)(object)start, (Quaternion)(object)end, s, type);
                case DOSetter<Color2> s: return To(go, duration, (Color2)(object)start, (Color2)(object)end, s, type);
            }
            throw new System.NotSupportedException("EgoTweenPro.To: " + typeof(T).Name);
        }

        /// <summary>
        /// 震动：在 start 附近随机来回，每秒 vibrato 次，偏移不超过 strength，randomness 为方向的随机角度，fadeOut 时逐渐减弱，最后回到 start
        /// </summary>
        public static Vector3ArrayTweener Shake(GameObject go, float duration, Vector3 start, DOSetter<Vector3> setter, TweenClassType type, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            // This is the number of segments, and it is at least 2 so that there is always one
            // random point. The cast truncates: vibrato 10 × 0.25 s = 2.5 gives 2 segments and 3
            // points.
            int count = Mathf.Max(2, (int)(vibrato * duration));
            Vector3[] points = new Vector3[count + 1];
            // Both ends are start, so the shake begins and ends at rest.
            points[0] = start;
            points[count] = start;
            float angle = Random.Range(0f, 360f);
            for (int i = 1; i < count; i++)
            {
                // Each point swings roughly to the other side of the last one.
                if (i > 1)
                {
                    // Each new direction flips about 180° from the last, with up to ±randomness of
                    // jitter.
                    angle = angle - 180f + Random.Range(-randomness, randomness);
                }
                // The direction lies in the XY plane. The random turn about Y can move part of it
                // into Z.
                Vector3 dir = Quaternion.AngleAxis(Random.Range(-randomness, randomness), Vector3.up) * new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0f);
                // The fade is linear by index. For count 5, points 1~4 scale by 1, 0.8, 0.6 and
                // 0.4.
                float fade = fadeOut ? 1f - (i - 1f) / count : 1f;
                // Strength scales each axis separately, so a zero component locks that axis.
                points[i] = start + Vector3.Scale(dir, strength) * fade;
            }
            return BeginPath(go, duration, start, points, setter, type);
        }

        /// <summary>
        /// 冲击：先冲向 start + punch，再来回弹动逐渐减弱（回弹幅度乘 elasticity），每秒 vibrato 次，最后回到 start
        /// </summary>
        public static Vector3ArrayTweener Punch(GameObject go, float duration, Vector3 start, DOSetter<Vector3> setter, TweenClassType type, Vector3 punch, int vibrato, float elasticity)
        {
            // Same segment rule as Shake: at least 2, and the cast truncates.
            int count = Mathf.Max(2, (int)(vibrato * duration));
            Vector3[] points = new Vector3[count + 1];
            points[0] = start;
            points[count] = start;
            for (int i = 1; i < count; i++)
            {
                float fade = 1f - (i - 1f) / count;
                // Odd points go toward +punch and even points recoil the opposite way, scaled by
                // elasticity. With elasticity 0, the even points sit at start.
                points[i] = start + (i % 2 == 0 ? -punch * elasticity : punch) * fade;
            }
            return BeginPath(go, duration, start, points, setter, type);
        }

        /// <summary>
        /// 三次贝塞尔曲线：从 start 经控制点 c1、c2 到 end
        /// </summary>
        public static BezierTweener BezierTo(GameObject go, float duration, Vector3 start, Vector3 c1, Vector3 c2, Vector3 end, DOSetter<Vector3> setter, TweenClassType type)
        {
            BezierTweener tweener = Begin<BezierTweener, Vector3>(go, duration, start, end, setter, type);
            tweener.control1 = c1;
            tweener.control2 = c2;
            return tweener;
        }

        private static Vector3ArrayTweener BeginPath(GameObject go, float duration, Vector3 start, Vector3[] points, DOSetter<Vector3> setter, TweenClassType type)
        {
            // Vector3ArrayTweener.Evaluate reads only points, so start is passed as both ends.
            Vector3ArrayTweener tweener = Begin<Vector3ArrayTweener, Vector3>(go, duration, start, start, setter, type);
            tweener.plugOptions.Reset();
            tweener.points = points;
            return tweener;
        }

        /// <summary>
        /// 取物体上该类型的补间（类型不同则移除）或新建一个，重新开始
        /// </summary>
        private static T Begin<T, TValue>(GameObject go, float duration, TValue start, TValue end, DOSetter<TValue> setter, TweenClassType type) where T : EgoTweener<TValue>
        {
            T tweener = null;
            // Only the first component with this type that is not in a sequence is considered.
            foreach (EgoTweener tw in go.GetComponents<EgoTweener>())
            {
                // A tweener in a sequence keeps its own settings, so a new tween gets a new one.
                if (tw.tweenClassType != type || tw.isSequenced)
                {
                    continue;
                }
                tweener = tw as T;
                // The type slot is taken by a different tweener class, so that one is killed and a
                // new T is added.
                if (tweener == null)
                {
                    tw.Kill();
                }
                break;
            }
            if (tweener == null)
            {
                tweener = go.AddComponent<T>();
            }
            // The values are set before Begin so that playback starts with this call's values.
            tweener.startValue = start;
            tweener.endValue = end;
            tweener.setter = setter;
            tweener.Begin(duration, type);
            return tweener;
        }

        #endregion

        #region 物体上的补间控制

        /// <summary>
        /// 物体上由 EgoTweenPro 创建的补间
        /// </summary>
        private static List<EgoTweener> GetTweeners(GameObject go)
        {
            List<EgoTweener> list = new List<EgoTweener>();
            foreach (EgoTweener tw in go.GetComponents<EgoTweener>())
            {
                // Tweeners whose type is none are ignored by all the controls below. Sequenced
                // ones are included.
                if (tw.tweenClassType != TweenClassType.none)
                {
                    list.Add(tw);
                }
            }
            return list;
        }

        public static void Kill(GameObject go)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                tw.Kill();
            }
        }

        public static void Stop(GameObject go)
        {
            Stop(go, false);
        }

        public static void Stop(GameObject go, bool resetToBeginning)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                tw.Stop(resetToBeginning);
            }
        }

        /// <summary>
        /// 反向播放
        /// </summary>
        public static void Flip(GameObject go)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                tw.Toggle();
            }
        }

        public static void Pause(GameObject go)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                tw.Pause();
            }
        }

        public static void UnPause(GameObject go)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                tw.UnPause();
            }
        }

        public static void TogglePause(GameObject go)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                // Each tweener flips on its own state, so mixed states stay mixed.
                if (tw.IsPause)
                {
                    tw.UnPause();
                }
                else
                {
                    tw.Pause();
                }
            }
        }

        /// <summary>
        /// 继续播放（暂停或停止的），方向不变
        /// </summary>
        public static void Play(GameObject go)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                tw.UnPause();
                // Play keeps the current direction, so a flipped tween goes on backward.
                tw.Play(tw.direction == EgoTweener.Direction.Forward);
            }
        }

        /// <summary>
        /// 从头向前重播
        /// </summary>
        public static void Restart(GameObject go)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                tw.UnPause();
                tw.Replay();
            }
        }

        /// <summary>
        /// 播放中的暂停，否则继续播放
        /// </summary>
        public static void TogglePlay(GameObject go)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                // A disabled tweener counts as not playing and is played again.
                if (tw.enabled && !tw.IsPause)
                {
                    tw.Pause();
                }
                else
                {
                    tw.UnPause();
                    tw.Play(tw.direction == EgoTweener.Direction.Forward);
                }
            }
        }

        /// <summary>
        /// 跳到进度 factor（0~1）
        /// </summary>
        public static void Goto(GameObject go, float factor)
        {
            foreach (EgoTweener tw in GetTweeners(go))
            {
                // Every tweener on the object jumps to the same factor.
                tw.SetUpFactor(factor);
            }
        }

        #endregion
    }
}
