using UnityEngine;

/// <summary>
/// 缓动曲线计算：输入进度 0~1，输出缓动后的进度（Back、Elastic、spring 会超出 0~1）
/// </summary>
public static class EaseMethodEx
{
    /// <summary>
    /// Gives roughly 10% overshoot: easeInBack dips to about -0.1 before rising to 1.
    /// </summary>
    private const float BackOvershoot = 1.70158f;
    /// <summary>
    /// Period in progress units, so easeOutElastic wobbles about three times over 0..1.
    /// </summary>
    private const float ElasticPeriod = 0.3f;

    public static float Evaluate(this EaseMethod method, float t)
    {
        switch (method)
        {
            case EaseMethod.easeInQuad:
                return t * t;
            case EaseMethod.easeOutQuad:
                return -t * (t - 2f);
            case EaseMethod.easeInOutQuad:
                // In-out curves double t so each half runs over 0..1. For Quad, t = 0.25 gives 0.5
                // × 0.5² = 0.125.
                t *= 2f;
                if (t < 1f) return 0.5f * t * t;
                t -= 1f;
                return -0.5f * (t * (t - 2f) - 1f);
            case EaseMethod.easeInCubic:
                return t * t * t;
            case EaseMethod.easeOutCubic:
                t -= 1f;
                return t * t * t + 1f;
            case EaseMethod.easeInOutCubic:
                t *= 2f;
                if (t < 1f) return 0.5f * t * t * t;
                t -= 2f;
                return 0.5f * (t * t * t + 2f);
            case EaseMethod.easeInQuart:
                return t * t * t * t;
            case EaseMethod.easeOutQuart:
                t -= 1f;
                return -(t * t * t * t - 1f);
            case EaseMethod.easeInOutQuart:
                t *= 2f;
                if (t < 1f) return 0.5f * t * t * t * t;
                t -= 2f;
                return -0.5f * (t * t * t * t - 2f);
            case EaseMethod.easeInQuint:
                return t * t * t * t * t;
            case EaseMethod.easeOutQuint:
                t -= 1f;
                return t * t * t * t * t + 1f;
            case EaseMethod.easeInOutQuint:
                t *= 2f;
                if (t < 1f) return 0.5f * t * t * t * t * t;
                t -= 2f;
                return 0.5f * (t * t * t * t * t + 2f);
            case EaseMethod.easeInSine:
                return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
            case EaseMethod.easeOutSine:
                return Mathf.Sin(t * Mathf.PI * 0.5f);
            case EaseMethod.easeInOutSine:
                return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            case EaseMethod.easeInExpo:
                // Guarded because 2^-10 is about 0.001, not 0, so the curve would not start
                // exactly at 0.
                return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case EaseMethod.easeOutExpo:
                // Same guard at the end: without it, t = 1 would give about 0.999.
                return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseMethod.easeInOutExpo:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                t *= 2f;
                if (t < 1f) return 0.5f * Mathf.Pow(2f, 10f * (t - 1f));
                t -= 1f;
                return 0.5f * (2f - Mathf.Pow(2f, -10f * t));
            case EaseMethod.easeInCirc:
                // Circ curves take Sqrt of 1 - t², which is NaN for t outside 0..1.
                return 1f - Mathf.Sqrt(1f - t * t);
            case EaseMethod.easeOutCirc:
                t -= 1f;
                return Mathf.Sqrt(1f - t * t);
            case EaseMethod.easeInOutCirc:
                t *= 2f;
                if (t < 1f) return -0.5f * (Mathf.Sqrt(1f - t * t) - 1f);
                t -= 2f;
                return 0.5f * (Mathf.Sqrt(1f - t * t) + 1f);
            case EaseMethod.spring:
                // Overshoots past 1 and settles back, like a spring.
                t = Mathf.Clamp01(t);
                return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            case EaseMethod.easeInBounce:
                // The in-curve is the out-curve mirrored: 1 - out(1 - t).
                return 1f - BounceOut(1f - t);
            case EaseMethod.easeOutBounce:
                return BounceOut(t);
            case EaseMethod.easeInOutBounce:
                // Both halves meet at 0.5 when t = 0.5.
                if (t < 0.5f) return (1f - BounceOut(1f - t * 2f)) * 0.5f;
                return BounceOut(t * 2f - 1f) * 0.5f + 0.5f;
            case EaseMethod.easeInBack:
                return t * t * ((BackOvershoot + 1f) * t - BackOvershoot);
            case EaseMethod.easeOutBack:
                t -= 1f;
                return t * t * ((BackOvershoot + 1f) * t + BackOvershoot) + 1f;
            case EaseMethod.easeInOutBack:
            {
                // The in-out Back uses a larger overshoot, about 2.595.
                float s = BackOvershoot * 1.525f;
                t *= 2f;
                if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                t -= 2f;
                return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
            }
            case EaseMethod.easeInElastic:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                t -= 1f;
                // The quarter-period shift makes the sine -1 at t = 1, so the result is exactly 1
                // there.
                return -(Mathf.Pow(2f, 10f * t) * Mathf.Sin((t - ElasticPeriod / 4f) * (2f * Mathf.PI) / ElasticPeriod));
            case EaseMethod.easeOutElastic:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - ElasticPeriod / 4f) * (2f * Mathf.PI) / ElasticPeriod) + 1f;
            case EaseMethod.easeInOutElastic:
            {
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                // The in-out period is 0.45.
                float p = ElasticPeriod * 1.5f;
                t = t * 2f - 1f;
                if (t < 0f) return -0.5f * Mathf.Pow(2f, 10f * t) * Mathf.Sin((t - p / 4f) * (2f * Mathf.PI) / p);
                return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - p / 4f) * (2f * Mathf.PI) / p) * 0.5f + 1f;
            }
            // An unlisted method falls back to linear.
            default:
                return t;
        }
    }

    /// <summary>
    /// Four parabolas with 7.5625 = 2.75², each reaching 1 at its segment's end. The dips go 0.75,
    /// 0.9375, 0.984375, each a quarter as deep as the one before.
    /// </summary>
    private static float BounceOut(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
