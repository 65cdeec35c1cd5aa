using System.Collections.Generic;
using PrineBex.Tween;
using UnityEngine;

/// <summary>
/// 补间动画基类：由帧循环驱动，把 0~1 的进度经曲线和缓动后交给子类设置属性，结束时执行 onFinished 回调
/// </summary>
public abstract class EgoTweener : BaseObject
{
    /// <summary>
    /// The direction property never reports Toggle.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// Once 播放一次后停止，Loop 循环，PingPong 来回往复
    /// </summary>
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public EaseMethod easeMethod = EaseMethod.linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public bool useFixedTime = false;
    public float delay = 0f;
    public float duration = 1f;
    public int tweenGroup = 0;
    /// <summary>
    /// 已加入 TweenSequence，EgoTweenPro 不再复用它
    /// </summary>
    [HideInInspector]
    public bool isSequenced;

    /// <summary>
    /// EgoTweenPro 登记的类型（每个物体每种类型一个），检视面板上的补间为 none
    /// </summary>
    internal TweenClassType tweenClassType = TweenClassType.none;

    private List<EventDelegate> onFinished = new List<EventDelegate>();
    private List<EventDelegate> mTemp;
    private bool mStarted;
    private bool mPause;
    private double mDelay;
    private double mFactor;
    private int mSign = 1;

    public Direction direction => mSign < 0 ? Direction.Reverse : Direction.Forward;

    public bool IsPause => mPause;

    private void Update()
    {
        if (!useFixedTime)
        {
            // ignoreTimeScale applies only here; FixedUpdate always uses fixedDeltaTime.
            DoUpdate(ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
        }
    }

    private void FixedUpdate()
    {
        if (useFixedTime)
        {
            DoUpdate(Time.fixedDeltaTime);
        }
    }

    private void DoUpdate(float delta)
    {
        // While paused, neither the delay nor the progress advances.
        if (mPause)
        {
            return;
        }
        // The delay is read when the tween starts, so it can still be changed after Play.
        if (!mStarted)
        {
            mStarted = true;
            mDelay = delay;
        }
        double step = delta;
        if (mDelay > 0d)
        {
            mDelay -= step;
            if (mDelay > 0d)
            {
                return;
            }
            // The part of the frame left after the delay still counts: delay 0.1 with delta 0.25
            // advances by 0.15.
            step = -mDelay;
            mDelay = 0d;
        }

        // Duration 2 with step 0.5 adds 0.25. A duration of zero or less jumps a whole unit.
        mFactor += duration > 0f ? mSign * step / duration : mSign;

        if (style == Style.Loop)
        {
            // Wraps into [0, 1): 1.2 becomes 0.2 and -0.1 becomes 0.9.
            mFactor -= System.Math.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1d || mFactor < 0d))
        {
            // Reflects off the end and turns round: 1.3 becomes 0.7, now playing backward.
            mFactor = mFactor > 1d ? 2d - mFactor : -mFactor;
            mSign = -mSign;
        }

        if (style == Style.Once && (mSign > 0 ? mFactor >= 1d : mFactor <= 0d))
        {
            // Snaps to the exact end so the last sample is exactly 0 or 1.
            mFactor = mSign > 0 ? 1d : 0d;
            Sample();
            // Disabled before the callbacks run, so one of them can Play or Begin again.
            enabled = false;
            Finish();
        }
        else
        {
            Sample();
        }
    }

    private void Finish()
    {
        // Callbacks added while these run go to the new list; the persistent old ones are added
        // back after them, unless a callback began a new tween on this component (Begin).
        List<EventDelegate> temp = onFinished;
        // Begin clears mTemp, which tells this method not to restore the old callbacks.
        mTemp = temp;
        onFinished = new List<EventDelegate>();
        EventDelegate.Execute(temp);
        if (mTemp == temp)
        {
            EventDelegate.AddRange(onFinished, temp);
        }
        mTemp = null;
    }

    private void Sample()
    {
        // Progress is accumulated as a double; the curve takes a float.
        float factor = (float)mFactor;
        if (animationCurve != null)
        {
            // The curve is applied first, then the ease method to its result.
            factor = animationCurve.Evaluate(factor);
        }
        OnUpdate(easeMethod.Evaluate(factor));
    }

    /// <summary>
    /// 按缓动后的进度（0 为起点，1 为终点，可能超出）设置属性
    /// </summary>
    protected abstract void OnUpdate(float factor);

    /// <summary>
    /// 重新开始一段补间（EgoTweenPro 复用组件时调用）
    /// </summary>
    internal void Begin(float duration, TweenClassType type)
    {
        tweenClassType = type;
        this.duration = duration;
        delay = 0f;
        easeMethod = EaseMethod.linear;
        style = Style.Once;
        animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
        onFinished.Clear();
        mTemp = null;
        mPause = false;
        mStarted = false;
        mFactor = 0d;
        mSign = 1;
        enabled = true;
    }

    #region 播放控制

    /// <summary>
    /// 向前或向后播放，从当前进度继续
    /// </summary>
    public void Play(bool forward)
    {
        mSign = forward ? 1 : -1;
        if (!enabled)
        {
            // When re-enabled from a stop the delay is read again; while it is running, the delay
            // is not reset.
            enabled = true;
            mStarted = false;
        }
    }

    public void Replay()
    {
        Replay(true);
    }

    /// <summary>
    /// 回到该方向的起点再播放
    /// </summary>
    public void Replay(bool forward)
    {
        mSign = forward ? 1 : -1;
        ResetToBeginning();
        Play(forward);
    }

    /// <summary>
    /// 播放过一部分时反向播放，否则向前播放
    /// </summary>
    public void Toggle()
    {
        // At progress 0 this always plays forward; otherwise it plays opposite to the current
        // direction.
        Play(mFactor > 0d ? mSign < 0 : true);
    }

    /// <summary>
    /// 停止（不执行结束回调），resetToBeginning 为 true 时回到起点（from）
    /// </summary>
    public void Stop(bool resetToBeginning)
    {
        // onFinished is not run.
        enabled = false;
        if (resetToBeginning)
        {
            SetupToBeginning();
        }
    }

    public void Pause()
    {
        // The component stays enabled; DoUpdate returns early.
        mPause = true;
    }

    public void UnPause()
    {
        mPause = false;
    }

    /// <summary>
    /// 停止并移除组件
    /// </summary>
    public void Kill()
    {
        tweenClassType = TweenClassType.none;
        enabled = false;
        // Destroy is deferred, and disabling stops updates for the rest of this frame.
        Destroy(this);
    }

    #endregion

    #region 进度设置

    /// <summary>
    /// 跳到指定进度（0~1）
    /// </summary>
    public void SetUpFactor(float factor)
    {
        // Leaves the direction, the enabled state and the delay as they are.
        mFactor = Mathf.Clamp01(factor);
        Sample();
    }

    /// <summary>
    /// 跳到起点（from）
    /// </summary>
    public void SetupToBeginning()
    {
        SetUpFactor(0f);
    }

    /// <summary>
    /// 跳到终点（to）
    /// </summary>
    public void SetupToEnd()
    {
        SetUpFactor(1f);
    }

    /// <summary>
    /// 回到当前播放方向的起点，下次播放重新计算延迟
    /// </summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        // Playing backward starts from 1.
        SetUpFactor(mSign < 0 ? 1f : 0f);
    }

    #endregion

    #region 回调

    public void AddOnFinished(EventDelegate.Callback del, bool oneShot = false)
    {
        // A callback already in the list is not added again.
        EventDelegate.Add(onFinished, del, oneShot);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void RemoveOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Remove(onFinished, del);
        if (mTemp != null)
        {
            // During Finish the running list loses it as well, so it is not added back afterwards.
            EventDelegate.Remove(mTemp, del);
        }
    }

    public void OnComplete(EventDelegate.Callback del, bool oneShot)
    {
        AddOnFinished(del, oneShot);
    }

    #endregion

    public EgoTweener SetEasyType(EaseMethod easeMethod)
    {
        this.easeMethod = easeMethod;
        return this;
    }
}
