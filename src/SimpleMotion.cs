/*
 * Shared timing for the tween motions: each tweener added through AddEffect gets this delay,
 * duration, ease method and curve before BaseTweenMotion stamps its group.
 */
using PrineBex;
using UnityEngine;

public class SimpleMotion : BaseTweenMotion
{
    public float delay;
    public float duration = 1;
    public EaseMethod easeMethod = EaseMethod.linear;

    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

    protected override void OnAddEffectHandle(EgoTweener tweener)
    {
        base.OnAddEffectHandle(tweener);
        tweener.easeMethod = easeMethod;
        tweener.animationCurve = animationCurve;
        tweener.duration = duration;
        tweener.delay = delay;
    }
}
