/*
 * A prey switches between on and off; the board toggles a clicked prey that is on, flipping it and
 * each neighbouring prey with an animation. A static counter tracks animations still playing; as
 * each ends, neighbouring hunters recount, and when the counter reaches zero the board is asked to
 * check for unlock.
 */
using UnityEngine;
using Spine.Unity;
using Sirenix.Utilities;
using System;

public class C18Prey : C18Item
{
    /// <summary>
    /// Shared by all preys: the number of animated toggles started and not yet completed.
    /// </summary>
    public static int aliveItemCount;

    public SkeletonAnimation skAnim;
    [SpineName("skAnim")] public string idleAnimName;
    [SpineName("skAnim")] public string disappearAnimName;
    [SpineName("skAnim")] public string appearAnimName;
    [SpineName("skAnim")] public string dieAnimName;

    private SKAnimCtl _skAnimCtl;
    public Transform view;
    public bool isOn;
    private bool _useEffectFlag;

    protected override void OnAwake()
    {
        base.OnAwake();
        _skAnimCtl = new SKAnimCtl(skAnim);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        _skAnimCtl.AddAnimationEventListener(SpineEventHandle);
    }

    protected override void OnDisable()
    {
        _skAnimCtl.RemoveAnimationEventListener(SpineEventHandle);
        base.OnDisable();
    }

    public void OnClick()
    {
        // Any OnItemClick on this object or its parents receives the click; none is required.
        SendMessageUpwards("OnItemClick", this, SendMessageOptions.DontRequireReceiver);
    }

    public override void Recover(int state)
    {
        isOn = state > 0;
        ChangeState(false);

        // Range(0, 4) yields 0 to 3 and 2 is redrawn, so the view turns 0, 90 or 270 degrees,
        // never 180.
        var randomNumber = UnityEngine.Random.Range(0, 4);
        while (randomNumber == 2)
        {
            randomNumber = UnityEngine.Random.Range(0, 4);
        }
        view.SetLocalAngleZ(randomNumber * 90);
    }

    public void ToggleTrigger(bool useEffect)
    {
        isOn = !isOn;
        ChangeState(useEffect);
        // Neighbouring preys flip through TandemTrigger, which does not spread further.
        foreach (var around in arounds)
        {
            if (around == null) continue;
            if (around.itemType != C18ItemType.Prey) continue;
            around.TandemTrigger(useEffect);
        }
    }

    public override void TandemTrigger(bool useEffect)
    {
        isOn = !isOn;
        ChangeState(useEffect);
    }

    public override void OnUnLock()
    {
        _skAnimCtl.PlayAnimation(dieAnimName, false);
    }

    void ChangeState(bool useEffect)
    {
        _useEffectFlag = useEffect;
        if (useEffect)
        {
            // Each animated toggle adds one and PlayCompleteHandle removes it; a click flipping a
            // prey and three neighbours raises the count to 4.
            aliveItemCount++;
            _skAnimCtl.PlayAnimation(isOn ? appearAnimName : disappearAnimName, false, PlayCompleteHandle);
        }
        else
        {
            _skAnimCtl.PlayAnimation(idleAnimName, true);
            // With effect, the mask change waits for the Spine event checked in SpineEventHandle.
            skAnim.maskInteraction = isOn ? SpriteMaskInteraction.None : SpriteMaskInteraction.VisibleOutsideMask;
        }
    }

    void SpineEventHandle(SpineEventData eventdata)
    {
        if (eventdata.eventName != "层级") return;
        skAnim.maskInteraction = isOn ? SpriteMaskInteraction.None : SpriteMaskInteraction.VisibleOutsideMask;
    }

    void PlayCompleteHandle()
    {
        _skAnimCtl.PlayAnimation(idleAnimName, true);
        foreach (var around in arounds)
        {
            if (around == null) continue;
            if (around.itemType != C18ItemType.Hunter) continue;
            // Hunters get the same effect flag as the toggle that finished.
            around.TandemTrigger(_useEffectFlag);
        }
        aliveItemCount--;
        if (aliveItemCount == 0)
        {
            SendMessageUpwards("TryUnLock", this, SendMessageOptions.DontRequireReceiver);
        }
    }
}
