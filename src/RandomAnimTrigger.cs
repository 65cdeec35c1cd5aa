/*
 * When turned on, fires onHandles, then plays one animation picked at random from the list on the
 * trigger's Spine target. It fires onFinishHandles from the completion callback.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 随机Spine动画触发器
/// </summary>
public class RandomAnimTrigger : SKBaseTrigger
{
    [Header("RandomAnimTrigger")]
    [SpineAnimation("", "skAnim")]
    public string[] animations;
    public bool isLoop;

    public UnityEvent onHandles;

    public UnityEvent onFinishHandles;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();

        onHandles.Invoke();

        // Integer Random.Range excludes the upper bound, so with 3 names pos is 0, 1 or 2. The
        // list must not be empty.
        var pos = UnityEngine.Random.Range(0, animations.Length);
        var anim = animations[pos];

        PlayAnimation("",false);
        PlayAnimation(anim, isLoop, PlayComplete);
    }

    private void PlayComplete()
    {
        onFinishHandles.Invoke();
    }
}
