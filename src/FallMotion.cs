/*
 * Slides the target vertically between its current local y and a y equal to the screen height in
 * pixels, and fades it in or out with its own duration and curve.
 */
using UnityEngine;
using PrineBex;

/// <summary>
/// 下落效果
/// </summary>
public class FallMotion : SimpleMotion
{
    public MotionType motionType = MotionType.MoveIn;
    // 透明度效果采用自定义曲线
    public AnimationCurve alphaAnimationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public float alphaDuration = 0.4f;

    protected override void OnInitEffectHandle()
    {
        base.OnInitEffectHandle();
        var target = TweenTarget;
        var position = target.transform.localPosition;
        // 分别存储起始点、终点两个Vector2类型的坐标值
        Vector2 from = position;
        Vector2 to = position;
        Vector2 mCurPos = position;
        // 以当前屏幕高度为参考值
        var heightScreen = Screen.height;
        bool isMoveOut = motionType == MotionType.MoveOut;
        var tweenOut = this.AddEffect<TweenPosition>();
        {
            // MoveIn goes from y = Screen.height down to the current y with alpha 0 to 1, and
            // MoveOut reverses both; for a 1080-pixel screen and a target at y 0, MoveIn tweens y
            // from 1080 to 0.
            from.y = isMoveOut ? mCurPos.y : heightScreen;
            to.y = isMoveOut ? heightScreen : mCurPos.y;
            tweenOut.from = from;
            tweenOut.to = to;

            var tweenAlpha = this.AddEffect<TweenAlpha>();
            tweenAlpha.from = isMoveOut ? 1 : 0;
            tweenAlpha.to = isMoveOut ? 0 : 1;
            // Set after AddEffect, so this replaces the duration SimpleMotion gave the alpha
            // tween.
            tweenAlpha.duration = alphaDuration;
            tweenAlpha.animationCurve = alphaAnimationCurve;
        }
    }
}
