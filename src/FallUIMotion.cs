using UnityEngine;

/// <summary>
/// 界面下落效果：界面再次打开时，先回到上次下落停下的位置，再从屏幕高度落下
/// </summary>
public class FallUIMotion : FallMotion
{
    public FallUIMotion(float duration)
    {
        this.duration = duration;
    }

    protected override void OnInitEffectHandle()
    {
        // Closing plays the fall backwards and leaves a cached window at screen height; the fall
        // tween an earlier open left on it still holds the resting place.
        var fall = TweenTarget.GetComponent<TweenPosition>();
        if (fall != null)
        {
            TweenTarget.transform.localPosition = fall.to;
        }
        base.OnInitEffectHandle();
    }
}
