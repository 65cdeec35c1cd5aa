/*
 * Wraps one Spine component behind a BaseSkCtl controller chosen by component type: SKAnimCtl for
 * SkeletonAnimation and SkGraphicCtl for SkeletonGraphic. Nearly every member forwards straight to
 * that controller, so callers use the same calls for both component types. The controller is fixed
 * at construction. An unsupported or null component logs an error and leaves the controller null.
 * After that only Destroy checks for null, and the other members need a valid controller.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpineEntity
{
    private readonly BaseSkCtl _spineCtl;

    /// <summary>
    /// Looks up the ISkeletonAnimation on the given component's GameObject, so the component itself
    /// must not be null.
    /// </summary>
    public SpineEntity(Component spineTarget) : this(spineTarget.GetComponent<ISkeletonAnimation>())
    { }

    public SpineEntity(ISkeletonAnimation spineAnim)
    {
        if (spineAnim is SkeletonAnimation)
        {
            _spineCtl = new SKAnimCtl((SkeletonAnimation)spineAnim);
        }
        else if (spineAnim is SkeletonGraphic)
        {
            _spineCtl = new SkGraphicCtl((SkeletonGraphic)spineAnim);
        }
        else
        {
            // The controller stays null in this case.
            Debug.LogError("SpineEntity不支持该组件:" + spineAnim);
        }
    }

    /// <summary>
    /// Does nothing when construction left no controller.
    /// </summary>
    public void Destroy()
    {
        if (_spineCtl == null)
        {
            return;
        }

        Controller.Destroy();
    }

    public void Initialize(bool overwrite)
    {
        Controller.Initialize(overwrite);
    }

    public void Reset()
    {
        Reset(null);
    }

    public void Reset(SkeletonDataAsset asset)
    {
        Controller.Reset(asset);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animName"></param>
    /// <param name="isLoop"></param>
    public void PlayAnimation(string animName, bool isLoop)
    {
        PlayAnimation(animName, isLoop, null);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animName"></param>
    /// <param name="isLoop"></param>
    /// <param name="complete">播放完成（支持循环动画中的持续回调）</param>
    public void PlayAnimation(string animName, bool isLoop, Action complete)
    {
        Controller.PlayAnimation(animName, isLoop, complete);
    }

    public void ClearTrackMix(int trackIndex = 0)
    {
        Controller.ClearTrackMix(trackIndex);
    }

    /// <summary>
    /// 播到某一帧
    /// </summary>
    /// <param name="frame"></param>
    public void GotoAndPlayFrame(int frame)
    {
        // Assumes 30 frames per second, so frame 45 becomes 1.5 seconds.
        float time = frame / 30f;

        GotoAndPlayTime(time);
    }

    /// <summary>
    /// 播到某一帧
    /// </summary>
    /// <param name="frame"></param>
    public void GotoAndStopFrame(int frame)
    {
        // Unlike GotoAndPlayFrame, this leaves the frame-to-time conversion to the controller.
        Controller.GotoAndStopFrame(frame);
    }

    /// <summary>
    /// 验证动画的当前动画轨迹使用的动画播放时间。 UnityEngine.Time.deltaTime值决定了以多快的速度播放当前动画： 如果deltaTime为0，当前动画会被定格；如果为正数，则按原速度播放；如果为负数，当前动画会倒带播放。
    /// </summary>
    /// <param name="time"></param>
    public void GotoAndPlayTime(float time)
    {
        Controller.GotoAndPlayTime(time);
    }

    public void GotoAndStopTime(float time)
    {
        Controller.GotoAndStopTime(time);
    }

    public void GotoAndPlayPercent(float percent)
    {
        Controller.GotoAndPlayPercent(percent);
    }

    public void GotoAndStopPercent(float percent)
    {
        Controller.GotoAndStopPercent(percent);
    }

    /// <summary>
    /// 改变皮肤
    /// </summary>
    /// <param name="skin"></param>
    public void ChangeSkin(string skin)
    {
        Controller.ChangeSkin(skin);
    }

    /// <summary>
    /// 是否有指定皮肤
    /// </summary>
    /// <param name="skinName"></param>
    /// <returns></returns>
    public bool HasSkin(string skinName)
    {
        return Controller.HasSkin(skinName);
    }    
    
    public void UpdateImmediately()
    {
        Controller.UpdateImmediately();
    }

    /// <summary>
    /// 设置动画
    /// </summary>
    /// <param name="trackIndex"></param>
    /// <param name="animName"></param>
    /// <param name="isLoop"></param>
    /// <param name="complete">播放完成（支持循环动画中的持续回调）</param>
    /// <returns></returns>
    public TrackEntry SetAnimation(int trackIndex, string animName, bool isLoop, Action complete)
    {
        return Controller.SetAnimation(trackIndex, animName, isLoop, complete);
    }

    /// <summary>
    /// 在一个动画轨上播放动画。
    /// </summary>
    /// <param name="trackIndex"></param>
    /// <param name="animName"></param>
    /// <param name="isLoop"></param>
    /// <param name="delay">
    /// delay＞0：添加的动画delay秒后开始（不开始之前保持原状态）
    /// delay＞0：添加的动画由上个动画的0.5秒开始
    /// delay＜0：覆盖上个动画
    /// delay＝0：添加的动画由上个动画的结束开始，这与SetAnimation()几乎等效，实现的效果相同，但是实际使用中不建议使用delay=0
    /// </param>
    /// <returns></returns>
    public TrackEntry AddAnimation(int trackIndex, string animName, bool isLoop, float delay)
    {
        return Controller.AddAnimation(trackIndex, animName, isLoop, delay);
    }

    /// <summary>
    /// 清空动画轨
    /// 移除该动画轨道上所有的当前动画和即将播放的动画。 如果该轨道上有活跃动画，则调用到此动画轨的时候只会淡出过去而不会直接移除。 TrackEntry.ClearTrackEntry 允许移除一个轨道上的某个动画轨。
    /// </summary>
    /// <param name="trackIndex">要清空的动画轨索引</param>
    public void ClearTrack(int trackIndex)
    {
        Controller.ClearTrack(trackIndex);
    }

    /// <summary>
    /// 清空所有动画轨
    /// 动画轨道上的Animations将被回递到SetupPose状态。 如果这些动画正处于活跃状态，那么它可能会逐渐淡出。 要想只清理一个轨道，可以参考 ClearTrack(int)。 
    /// </summary>
    public void ClearTracks()
    {
        Controller.ClearTracks();
    }   

    public void AddCompleteListener(PlayCompleteHandle handle)
    {
        Controller.AddCompleteListener(handle);
    }

    public void RemoveCompleteListener(PlayCompleteHandle handle)
    {
        Controller.RemoveCompleteListener(handle);
    }

    public void AddAnimationEventListener(SpineEventHandle handle)
    {
        Controller.AddAnimationEventListener(handle);
    }

    public void RemoveAnimationEventListener(SpineEventHandle handle)
    {
        Controller.RemoveAnimationEventListener(handle);
    }

    public void SetMix(string fromName, string toName, float duration)
    {
        Controller.SetMix(fromName, toName, duration);
    }

    public float DefaultMix
    {
        get => Controller.DefaultMix;
        set =>Controller.DefaultMix = value;
    }

    public string CurrentSkin => Controller.CurrentSkin;

    /// <summary>
    /// SpineAnimControl.PlayAnimation compares against this name to skip replaying the same
    /// animation.
    /// </summary>
    public string AnimationName => Controller.AnimationName;

    public float TotalTime => Controller.TotalTime;

    public float CurrentTime => Controller.CurrentTime;

    public int CurrentFrame => Controller.CurrentFrame;

    public int TotalFrame => Controller.TotalFrame;

    public BaseSkCtl Controller => _spineCtl;

    /// <summary>
    /// Reads _spineCtl directly, so it fails when no controller was created.
    /// </summary>
    public ISkeletonAnimation SkeletonAnimation => _spineCtl.SkeletonAnimation;
}
