/*
 * Slides the target in from, or out to, the screen edge chosen by fromDirection while stretching
 * it horizontally. The off-screen point lies one full screen width or height from the origin on
 * the chosen axis, and the other axis keeps its current position.
 */
using UnityEngine;
using PrineBex;
/// <summary>
/// 拉动放大效果
/// </summary>
public class PullMotion : SimpleMotion
{
    public MotionType motionType = MotionType.MoveIn;
    public EgoDirection fromDirection = EgoDirection.left;
    protected override void OnInitEffectHandle()
    {
        base.OnInitEffectHandle();
        var target = TweenTarget;
        var position = target.transform.localPosition;
        Vector2 from, to;
        Vector2 mCurPos = position;
        from = to = position;
        float widthScreen = Screen.width;
        float heightScreen = Screen.height;
        bool isMoveIn = motionType == MotionType.MoveIn;
        var tweenPos = this.AddEffect<TweenPosition>();
        switch (fromDirection)
        {
            case EgoDirection.left:
                // With direction left and MoveIn on a 1920-wide screen, x tweens from -1920 to the
                // current x; MoveOut tweens from the current x to -1920.
                from.x = isMoveIn ? -widthScreen : mCurPos.x;
                to.x = isMoveIn ? mCurPos.x : -widthScreen;
                break;
            case EgoDirection.right:
                from.x = isMoveIn ? widthScreen : mCurPos.x;
                to.x = isMoveIn ? mCurPos.x : widthScreen;
                break;
            case EgoDirection.up:
                from.y = isMoveIn ? heightScreen : mCurPos.y;
                to.y = isMoveIn ? mCurPos.y : heightScreen;
                break;
            case EgoDirection.down:
                from.y = isMoveIn ? -heightScreen : mCurPos.y;
                to.y = isMoveIn ? mCurPos.y : -heightScreen;
                break;
            // Any other direction leaves from and to equal, so the position tween does not move.
            default:
                break;
        }
        tweenPos.from = from;
        tweenPos.to = to;

        Vector2 fromScale, toScale;
        fromScale = toScale = target.transform.localScale;
        var tweenScale = this.AddEffect<TweenScale>();
        {
            // Only x is stretched, from 1.5 to 1 on MoveIn and from 1 to 1.5 on MoveOut; y keeps
            // the current scale.
            fromScale.x = isMoveIn ? 1.5f : 1;
            toScale.x = isMoveIn ? 1 : 1.5f;
            tweenScale.from = fromScale;
            tweenScale.to = toScale;
        }
    }
}
