/*
 * Makes the current role walk to whichever of two anchors lies nearer along x, then finishes the
 * action when the walk completes. The finish handler places the role on the cached anchor and
 * turns it to finishFace. If needStuckWhenFinish is set, the game state is also asked to take over
 * control after a delay.
 */
using System;
using UnityEngine;

public class WalkActionClip : ActionClip
{
    [Header("WalkActionClip")]
    public Transform anchorLeft;
    public Transform anchorRight;
    [Header("属性")]
    public EgoDirection forceFace;
    public EgoDirection finishFace;
    /// <summary>
    /// NonSerialized means the inspector never sets this, so it stays true unless code changes it.
    /// </summary>
    [NonSerialized] public bool stopWalkingWhenFinish = true;
    public bool needStuckWhenFinish;

    Vector3 cachePos;
    
    protected override void OnPlayActionHandle()
    {
        base.OnPlayActionHandle();
        var anchorLeftPos = anchorLeft.transform.position;
        var anchorRightPos = anchorRight.transform.position;
        var leftD = Mathf.Abs(transform.position.x - anchorLeftPos.x);
        var rightD = Mathf.Abs(transform.position.x - anchorRightPos.x);
        // Only x distance counts, and a tie picks the right anchor. Example: clip x 0, left x -2,
        // right x 3 gives leftD 2 and rightD 3, so the left anchor is chosen.
        var anchorA = leftD < rightD ? anchorLeftPos : anchorRightPos;
        // The chosen anchor is cached so the finish handler snaps the role to the same point it
        // walked toward.
        cachePos = anchorA;

        WalkExtraProperty extraProperty = new WalkExtraProperty();
        extraProperty.stopWalkingWhenFinish = stopWalkingWhenFinish;
        // none means keep the facing as is, so forceFace is only passed on when it names a real
        // direction.
        if (forceFace != EgoDirection.none)
        {
            extraProperty.forceFace = forceFace;
        }
        CurrentRole.WalkToPosition(anchorA,false,WalkToFinish,extraProperty);
       
    }

    void WalkToFinish()
    {
        // FinishAction is called first. The take-over request follows only when
        // needStuckWhenFinish is set.
        FinishAction();

        if(needStuckWhenFinish)
        {
            Visitor.GameState.DelayTakeOverControl();
        }
    }
    
    protected override void OnFinishActionHandle()
    {
        base.OnFinishActionHandle();
        CurrentRole.SetPosition(cachePos);
        CurrentRole.ChangeFace(finishFace);
    }
}
