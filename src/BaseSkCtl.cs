using System;
using Spine;
using Spine.Unity;

/// <summary>
/// Spine动画控制基类：封装AnimationState的播放、轨道、皮肤、混合与事件监听
/// </summary>
public abstract class BaseSkCtl
{
    /// <summary>
    /// 帧率（帧与时间的换算）
    /// </summary>
    protected const float FrameRate = 30f;

    /// <summary>
    /// Holds the state the listeners are attached to, so they can be detached after State starts
    /// returning a new object.
    /// </summary>
    private AnimationState _hookedState;
    private PlayCompleteHandle _completeHandles;
    private SpineEventHandle _eventHandles;

    protected BaseSkCtl(ISkeletonAnimation skeletonAnimation)
    {
        // Set before Initialize, which the subclasses reach through this property.
        SkeletonAnimation = skeletonAnimation;
        // This virtual call runs before the subclass constructor body. InitializeSkeleton and
        // State can rely only on SkeletonAnimation and field initializers.
        Initialize(false);
    }

    public ISkeletonAnimation SkeletonAnimation { get; }

    protected abstract AnimationState State { get; }

    protected abstract SkeletonDataAsset DataAsset { set; }

    protected abstract string InitialSkinName { set; }

    protected abstract void InitializeSkeleton(bool overwrite);

    #region 生命周期

    /// <summary>
    /// 初始化骨骼（overwrite为true时重建骨骼和动画状态）
    /// </summary>
    public void Initialize(bool overwrite)
    {
        // The skeleton must be built first, because HookState reads the state that this creates.
        InitializeSkeleton(overwrite);
        // A rebuilt state is a new object, so the listeners move over to it.
        HookState();
    }

    /// <summary>
    /// 重新加载骨骼数据，asset为空时使用当前数据
    /// </summary>
    public void Reset(SkeletonDataAsset asset)
    {
        // A null asset keeps the current data; the skeleton is still rebuilt.
        if (asset != null)
        {
            DataAsset = asset;
        }

        Initialize(true);
    }

    /// <summary>
    /// 释放：移除全部监听
    /// </summary>
    public void Destroy()
    {
        // Listeners are dropped as well as unhooked, so a later Initialize does not bring them
        // back.
        _completeHandles = null;
        _eventHandles = null;
        UnhookState();
    }

    #endregion

    #region 播放

    public void PlayAnimation(string animName, bool isLoop)
    {
        PlayAnimation(animName, isLoop, null);
    }

    /// <summary>
    /// 在0轨播放动画；空名称清空0轨。complete在每次播放完成时回调（循环动画每圈一次）
    /// </summary>
    public void PlayAnimation(string animName, bool isLoop, Action complete)
    {
        // Null or empty clears track 0, and complete is never called.
        if (string.IsNullOrEmpty(animName))
        {
            ClearTrack(0);
            return;
        }

        SetAnimation(0, animName, isLoop, complete);
    }

    public TrackEntry SetAnimation(int trackIndex, string animName, bool isLoop, Action complete)
    {
        var entry = State.SetAnimation(trackIndex, animName, isLoop);
        if (complete != null)
        {
            // Attached to this entry only, so it stops firing once the entry is replaced. Spine
            // raises Complete at the end of each loop.
            entry.Complete += track => complete();
        }

        return entry;
    }

    public TrackEntry AddAnimation(int trackIndex, string animName, bool isLoop, float delay)
    {
        return State.AddAnimation(trackIndex, animName, isLoop, delay);
    }

    public void ClearTrack(int trackIndex)
    {
        State.ClearTrack(trackIndex);
    }

    public void ClearTracks()
    {
        State.ClearTracks();
    }

    /// <summary>
    /// 取消轨道当前动画的混合
    /// </summary>
    public void ClearTrackMix(int trackIndex)
    {
        var entry = State.GetCurrent(trackIndex);
        if (entry != null)
        {
            // The current animation then stops blending in from the previous one.
            entry.MixDuration = 0;
        }
    }

    /// <summary>
    /// 立即应用当前状态（换肤、跳转后刷新表现）
    /// </summary>
    public abstract void UpdateImmediately();

    #endregion

    #region 跳转

    public void GotoAndStopFrame(int frame)
    {
        // At 30 fps, frame 45 becomes 1.5 s.
        GotoAndStopTime(frame / FrameRate);
    }

    public void GotoAndPlayTime(float time)
    {
        GotoTime(time);
        // TimeScale belongs to the whole AnimationState, so it affects every track, not just track
        // 0.
        TimeScale = 1;
    }

    public void GotoAndStopTime(float time)
    {
        GotoTime(time);
        TimeScale = 0;
    }

    public void GotoAndPlayPercent(float percent)
    {
        // Percent is a fraction of track 0's duration: 0.5 of a 2 s animation is 1 s. With track 0
        // empty, TotalTime is 0 and nothing moves.
        GotoAndPlayTime(percent * TotalTime);
    }

    public void GotoAndStopPercent(float percent)
    {
        GotoAndStopTime(percent * TotalTime);
    }

    private void GotoTime(float time)
    {
        var entry = State.GetCurrent(0);
        if (entry != null)
        {
            entry.TrackTime = time;
        }
    }

    /// <summary>
    /// 播放速度，0为定格
    /// </summary>
    public float TimeScale
    {
        set => State.TimeScale = value;
    }

    #endregion

    #region 皮肤与混合

    /// <summary>
    /// 换肤；重新加载时沿用该皮肤
    /// </summary>
    public void ChangeSkin(string skin)
    {
        // Stored so that Reset, which rebuilds the skeleton, keeps this skin. HasSkin can check a
        // name first.
        InitialSkinName = skin;
        var skeleton = SkeletonAnimation.Skeleton;
        skeleton.SetSkin(skin);
        // Re-applies setup attachments so slots show the new skin's parts.
        skeleton.SetSlotsToSetupPose();
    }

    public bool HasSkin(string skinName)
    {
        return SkeletonAnimation.Skeleton.Data.FindSkin(skinName) != null;
    }

    public void SetMix(string fromName, string toName, float duration)
    {
        State.Data.SetMix(fromName, toName, duration);
    }

    public float DefaultMix
    {
        get => State.Data.DefaultMix;
        set => State.Data.DefaultMix = value;
    }

    #endregion

    #region 监听

    public void AddCompleteListener(PlayCompleteHandle handle)
    {
        _completeHandles += handle;
    }

    public void RemoveCompleteListener(PlayCompleteHandle handle)
    {
        _completeHandles -= handle;
    }

    public void AddAnimationEventListener(SpineEventHandle handle)
    {
        _eventHandles += handle;
    }

    public void RemoveAnimationEventListener(SpineEventHandle handle)
    {
        _eventHandles -= handle;
    }

    private void HookState()
    {
        var state = State;
        // Skips re-subscribing to the same state; a double subscription would call every handler
        // twice.
        if (state == _hookedState)
        {
            return;
        }

        UnhookState();
        _hookedState = state;
        if (state != null)
        {
            state.Complete += OnComplete;
            state.Event += OnEvent;
        }
    }

    private void UnhookState()
    {
        if (_hookedState != null)
        {
            _hookedState.Complete -= OnComplete;
            _hookedState.Event -= OnEvent;
            _hookedState = null;
        }
    }

    private void OnComplete(TrackEntry track)
    {
        // Fires for completions on every track, not only track 0.
        _completeHandles?.Invoke(track);
    }

    private void OnEvent(TrackEntry track, Event e)
    {
        if (_eventHandles == null)
        {
            return;
        }

        // Data is copied out so listeners never hold Spine's Event object.
        _eventHandles(new SpineEventData
        {
            eventName = e.Data.Name,
            intValue = e.Int,
            floatValue = e.Float,
            stringValue = e.String,
            audioPath = e.Data.AudioPath,
            audioVolume = e.Volume,
            audioBalanace = e.Balance
        });
    }

    #endregion

    #region 状态

    public string CurrentSkin => SkeletonAnimation.Skeleton.Skin?.Name;

    /// <summary>
    /// 0轨当前动画名，轨道为空时为null
    /// </summary>
    public string AnimationName => State?.GetCurrent(0)?.Animation.Name;

    public float TotalTime
    {
        get
        {
            var entry = State.GetCurrent(0);
            return entry == null ? 0 : entry.Animation.Duration;
        }
    }

    public float CurrentTime
    {
        get
        {
            var entry = State.GetCurrent(0);
            // Spine's AnimationTime wraps for looping entries, so this stays within one loop.
            return entry == null ? 0 : entry.AnimationTime;
        }
    }

    /// <summary>
    /// Truncates: 1.99 s gives frame 59, not 60.
    /// </summary>
    public int CurrentFrame => (int)(CurrentTime * FrameRate);

    public int TotalFrame => (int)(TotalTime * FrameRate);

    #endregion
}
