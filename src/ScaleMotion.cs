/*
 * Adds one scale tween between two inspector vectors, timed by SimpleMotion; both default to
 * Vector3.one, so nothing changes until they are set.
 */
using PrineBex;
using UnityEngine;

/// <summary>
/// 缩放效果
/// </summary>
public class ScaleMotion : SimpleMotion
{
    public Vector3 fromScale = Vector3.one;
    public Vector3 toScale = Vector3.one;
    protected override void OnInitEffectHandle()
    {
        base.OnInitEffectHandle();
        TweenScale tweenScale = this.AddEffect<TweenScale>();
        tweenScale.from = this.fromScale;
        tweenScale.to = this.toScale;
    }
}
