/*
 * Cycles one item through four states, each with its own Spine skeleton driven by a SpineEntity;
 * the current state is shown and the others closed. A click or ChangeIndex runs a coroutine that
 * closes the previous state, waits changeIndexDelayTime, plays the showing animation for the new
 * one and, when that ends, loops the shown animation and reports OnItemFinish to the parent.
 * Without tween the states switch at once and report immediately.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using Clover;

public class C2GameItem : BaseObject
{
    #region const

    /// <summary>
    /// -1 means no state shown yet, so the first change has nothing to close.
    /// </summary>
    private int _currentIndex = -1;

    #endregion
    #region param

    public ClickArea clickArea;
    public List<SkeletonAnimation> anims;
    public SkeletonAnimation anim;
    [SpineName(dataField = "anim")]
    public string showedAnim;
    [SpineName(dataField = "anim")]
    public string showingAnim;
    [SpineName(dataField = "anim")]
    public string closedAnim;
    [SpineName(dataField = "anim")]
    public string closingAnim;
    public float changeIndexDelayTime;

    #endregion
    #region property

    public int CurrentIndex => _currentIndex;
    #endregion

    #region data

    private List<SpineEntity> _controllers;

    #endregion

    #region ego LifeCycle

    protected override void OnAwake()
    {
        base.OnAwake();

        clickArea.clickHandles.AddListener(OnClickItem);

        _controllers = new List<SpineEntity>();
        foreach (var skeletonAnimation in anims)
        {
            var controller = new SpineEntity((ISkeletonAnimation)skeletonAnimation);
            // Every skeleton starts on its looping closed animation.
            controller.PlayAnimation(closedAnim, true);
            _controllers.Add(controller);
        }
    }
    #endregion

    #region callback

    private void OnClickItem()
    {
        // Each click steps to the next state, wrapping from 3 to 0.
        StartCoroutine(ChangeIndexCoroutine(_currentIndex + 1, true));
    }
    #endregion

    #region method

    public void ChangeIndex(int index, bool useTween)
    {
        StartCoroutine(ChangeIndexCoroutine(index, useTween));
    }

    private IEnumerator ChangeIndexCoroutine(int index, bool useTween)
    {
        if (index >= 4)
        {
            // Only the top is wrapped; 4 becomes 0, while a negative index passes unchanged.
            index = 0;
        }

        int lastIndex = _currentIndex;
        // Stored before any animation, so CurrentIndex already reports the target while it plays.
        _currentIndex = index;

        if (useTween)
        {
            if (lastIndex != -1)
            {
                // Closing plays once, then the closed animation loops on that skeleton.
                PlayAnim(lastIndex, closingAnim, false, () => { PlayAnim(lastIndex, closedAnim, true); });
                Visitor.Audio.Sound.Play("C2_MiniGameEffect");
            }
            
            yield return new WaitForSeconds(changeIndexDelayTime);

            // The completion callback reads _currentIndex when it runs, so it uses whatever index
            // is current then.
            PlayAnim(_currentIndex, showingAnim, false, () =>
            {
                PlayAnim(_currentIndex, showedAnim, true);
                OnRotateFinish();
            });
        }
        else
        {
            if (lastIndex != -1)
            {
                PlayAnim(lastIndex, closedAnim, true);
            }

            // An immediate switch reports finish at once, so the parent checks answers even during
            // its reset.
            PlayAnim(_currentIndex, showedAnim, true);
            OnRotateFinish();
        }

        yield return null;
    }

    private void PlayAnim(int index, string animName, bool loop, Action complete= null)
    {
        // index must be within anims, since one controller was built per entry.
        _controllers[index].PlayAnimation(animName, loop, complete);
    }
    #endregion
    #region callback

    private void OnRotateFinish()
    {
        SendMessageUpwards("OnItemFinish", this, SendMessageOptions.DontRequireReceiver);
    }

    #endregion
}
