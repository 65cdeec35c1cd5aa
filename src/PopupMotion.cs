/*
 * Pops the target in or out by scaling x and y between 0 and 1 while fading alpha over
 * alphaDuration with its own curve; the z scale keeps its current value.
 */
using UnityEngine;
using PrineBex;
/// <summary>
/// 弹出效果
/// </summary>
public class PopupMotion : SimpleMotion
{
    public MotionType motionType = MotionType.MoveIn;

    // 透明度效果采用自定义曲线
    public AnimationCurve alphaAnimationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public float alphaDuration = 0.4f;

    protected override void OnInitEffectHandle()
    {
        base.OnInitEffectHandle();
        var target = TweenTarget;
        var scale = target.transform.localScale;
        Vector3 fromScale, toScale;
        fromScale = toScale = scale;
        bool isPopup = motionType == MotionType.MoveIn;
        var tweenScale = this.AddEffect<TweenScale>();
        {
            // MoveIn scales and fades from 0 to 1, and MoveOut from 1 to 0, so the target's
            // original x and y scale are not used.
            fromScale.x = fromScale.y = isPopup ? 0 : 1;
            toScale.x = toScale.y = isPopup ? 1 : 0;
            tweenScale.from = fromScale;
            tweenScale.to = toScale;
        }
        var tweenAlpha = this.AddEffect<TweenAlpha>();
        {
            tweenAlpha.from = isPopup ? 0 : 1;
            tweenAlpha.to = isPopup ? 1 : 0;
            tweenAlpha.duration = alphaDuration;
            tweenAlpha.animationCurve = alphaAnimationCurve;
        }
    }
}
