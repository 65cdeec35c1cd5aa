/*
 * Reuses an EgoPlayTween already on the target, or adds one set up with the inspector group number
 * from TweensMotion, and passes it to SetPlayTween, which keeps it only if no player is cached
 * yet.
 */
using UnityEngine;
using PrineBex;
public class PlayTweensMotion : TweensMotion
{
    protected override void OnInitTargetHandle(GameObject target)
    {
        EgoPlayTween playTween = target.GetComponent<EgoPlayTween>();
        if (playTween == null)
        {
            playTween = this.TweenTarget.AddComponent<EgoPlayTween>();
            playTween.tweenGroup = tweenGroup;
            playTween.tweenTarget = target;
            playTween.includeChildren = this.isIncludeChildren;
        }
        this.SetPlayTween(playTween);
        base.OnInitTargetHandle(target);
    }
}
