/*
 * Builds tween-based UI motions on top of BaseUIMotion. When the content's asset is initialised,
 * Cache finds or adds an EgoPlayTween on TweenTarget and gives this instance a fresh group number.
 * Subclasses then add tweeners through AddEffect, which stamps that group and the time-scale
 * setting on each one. Playing sets the player's group to TweenGroup, subscribes TweenEffectFinish
 * and plays forward or backward, and that callback unsubscribes itself and calls Finish. Stopping
 * unsubscribes, stops and drops the cached player.
 */
using UnityEngine;
using PrineBex;

/// <summary>
/// 动效基类（提供支持动效的基础设施）
/// </summary>
public class BaseTweenMotion : BaseUIMotion
{
    /// <summary>
    /// Shared counter for group numbers, pre-incremented by Cache, so the first instance gets 101,
    /// the next 102, and so on.
    /// </summary>
    private static int tweenGroup = 100;
    
    public bool isIncludeChildren = false;
    public bool ignoreTimeScale = true;
    private int mGroup;
    private EgoPlayTween mPlayTween;
    public enum MotionType
    {
        MoveIn = 0,
        MoveOut,
    }
    public GameObject TweenTarget => Content?.Asset;
    protected override void OnInitAssetHandle(EgoComponent component)
    {
        base.OnInitAssetHandle(component);
        InitTargetHandle(component.Asset);
    }
    private void InitTargetHandle(GameObject target)
    {
        // Cache runs before the effect hooks because AddEffect reads mGroup, which only Cache
        // assigns.
        Cache();
        OnInitEffectHandle();
        OnInitTargetHandle(target);
    }
    protected virtual void OnInitEffectHandle()
    {

    }
    private void Cache()
    {
        // A player that is already cached keeps its group, so repeated initialisation does not
        // take a new number.
        if (mPlayTween != null)
        {
            return;
        }
        if (TweenTarget == null)
        {
            Debug.LogError("请设置需要添加效果的target!");
        }

        mGroup = tweenGroup = tweenGroup + 1;
        mPlayTween = TweenTarget.GetOrAddComponent<EgoPlayTween>();

        mPlayTween.onActivation = EgoPlayTween.ResetOnPlay.RestartIfNotPlaying;
        mPlayTween.tweenTarget = TweenTarget;
        mPlayTween.ifDisabledOnPlay = EgoPlayTween.EnableCondition.EnableThenPlay;
        mPlayTween.includeChildren = isIncludeChildren;
    }
    protected T AddEffect<T>() where T : EgoTweener
    {
        var tweener = TweenTarget.GetOrAddComponent<T>();
        // The tweener starts disabled; the group number stamped on it afterwards matches the one
        // OnPlayHandle gives the player by default.
        tweener.enabled = false;

        // Subclass settings go on first, so the group and time-scale values written by
        // AddEffect(tweener) afterwards cannot be overridden from OnAddEffectHandle.
        OnAddEffectHandle(tweener);

        AddEffect(tweener);

        return tweener;
    }

    protected void AddEffect(EgoTweener tweener)
    {
        tweener.tweenGroup = mGroup;
        tweener.ignoreTimeScale = ignoreTimeScale;
    }
    protected override void OnPlayHandle(bool forward)
    {
        base.OnPlayHandle(forward);

        if (mPlayTween != null)
        {
            mPlayTween.tweenGroup = TweenGroup;
            // The callback is subscribed on every play and removed again in TweenEffectFinish, so
            // one play yields one Finish call.
            mPlayTween.AddOnFinished(TweenEffectFinish);
            mPlayTween.Play(forward);
        }
    }

    protected override void OnStopHandle()
    {
        base.OnStopHandle();

        if (mPlayTween != null)
        {
            mPlayTween.RemoveOnFinished(TweenEffectFinish);
            mPlayTween.Stop();
            // Once this is null, OnPlayHandle does nothing until Cache or SetPlayTween supplies a
            // player again.
            mPlayTween = null;
        }
    }
    protected virtual int TweenGroup => mGroup;
    /// <summary>
    /// 设置播放动画的组件
    /// </summary>
    /// <param name="egoPlayTween"></param>
    protected void SetPlayTween(EgoPlayTween egoPlayTween)
    {
        // Keeps the first player it gets; a player already cached by Cache is not replaced.
        if (mPlayTween != null)
        {
            return;
        }
        if (TweenTarget == null)
        {
            Debug.LogError("请设置需要添加效果的target!");
        }
        mPlayTween = egoPlayTween;
        mPlayTween.AddOnFinished(TweenEffectFinish);
    }
    private void TweenEffectFinish()
    {
        mPlayTween.RemoveOnFinished(TweenEffectFinish);
        Finish();
    }
    protected virtual void OnAddEffectHandle(EgoTweener tweener) { }
    protected virtual void OnInitTargetHandle(GameObject target) { }
}
