using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Spine触发器基类：通过SpineAnimControl操作skAnim上的骨骼动画
/// </summary>
public class SKBaseTrigger : TriggerObject
{
    /// <summary>
    /// Any component will do. SkAnim looks up ISkeletonAnimation on its GameObject on each access
    /// and is null when skAnim is unassigned.
    /// </summary>
    [Header("SKBaseTrigger")]
    public Component skAnim;

    /// <summary>
    /// skAnim物体上的骨骼动画组件（SkeletonAnimation或SkeletonGraphic）
    /// </summary>
    public ISkeletonAnimation SkAnim => skAnim == null ? null : skAnim.GetComponent<ISkeletonAnimation>();

    /// <summary>
    /// 重新加载骨骼
    /// </summary>
    protected void Reload()
    {
        // The lookup happens at call time, so reassigning skAnim takes effect on the next call.
        SpineAnimControl.ReloadAnimation(SkAnim);
    }

    /// <summary>
    /// 立即刷新表现
    /// </summary>
    protected void UpdateImmediately()
    {
        SpineAnimControl.UpdateAnimationImmediately(SkAnim);
    }

    protected void PlayAnimation(string animName, bool isLoop)
    {
        SpineAnimControl.PlayAnimation(SkAnim, animName, isLoop);
    }

    protected void PlayAnimation(string animName, bool isLoop, Action complete)
    {
        SpineAnimControl.PlayAnimation(SkAnim, animName, isLoop, complete);
    }
}
