/*
 * Adds one alpha tween from `from` to `to`, timed by SimpleMotion; both default to 1, so the alpha
 * stays unchanged until they are set.
 */
using PrineBex;
using UnityEngine;

/// <summary>
/// 淡入淡出效果
/// </summary>
public class FadeMotion : SimpleMotion
{
    [Range(0, 1)]
    public float from = 1;

    [Range(0, 1)]
    public float to = 1;
    protected override void OnInitEffectHandle()
    {
        base.OnInitEffectHandle();
        var tweenAlpha = this.AddEffect<TweenAlpha>();
        tweenAlpha.from = from;
        tweenAlpha.to = to;
    }
}
