/*
 * Moves the target between two inspector positions while fading alpha from alphaFrom to alphaTo.
 * The move uses SimpleMotion's timing, while the fade replaces it with alphaDuration and its own
 * curve.
 */
using UnityEngine;
using PrineBex;
/// <summary>
/// 位置效果
/// </summary>
public class PositionMotion : SimpleMotion
{
    public Vector3 fromPos;
    public Vector3 toPos;
    public float alphaFrom;

    public float alphaTo = 1;
    // 透明度效果采用自定义曲线
    public AnimationCurve alphaAnimationCurve = new AnimationCurve(new Keyframe(0,0,0,1), new Keyframe(1, 1, 1, 0));
    public float alphaDuration = 0.4f;

    protected override void OnInitEffectHandle()
    {
        base.OnInitEffectHandle();
        var tween = this.AddEffect<TweenPosition>();
        tween.from = fromPos;
        tween.to = toPos;
        var tweenAlpha = this.AddEffect<TweenAlpha>();
        tweenAlpha.from = alphaFrom;
        tweenAlpha.to = alphaTo;
        tweenAlpha.duration = alphaDuration;
        tweenAlpha.animationCurve = alphaAnimationCurve;
    }
}
