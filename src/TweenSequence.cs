using System.Collections.Generic;

/// <summary>
/// Groups tweeners and schedules them on one shared timeline by shifting each one's delay. The
/// finished callbacks fire once every tweener started by Play has completed.
/// </summary>
public class TweenSequence
{
    private List<EgoTweener> mTweens = new List<EgoTweener>();
    private List<EventDelegate> onFinished = new List<EventDelegate>();
    private int mActive;

    /// <summary>
    /// End of the most recently appended tween, in seconds. It is the start offset for the next
    /// Append.
    /// </summary>
    private float lastPosition;

    public TweenSequence()
    {

    }

    /// <summary>
    /// Runs on the finalizer thread. It detaches the completion callback from each tweener and
    /// empties the lists.
    /// </summary>
    ~TweenSequence()
    {
        Clear();
    }

    public void Append(EgoTweener tweener)
    {
        // Duplicates are ignored, so lastPosition only advances for tweeners that were really
        // added.
        if (mTweens.Contains(tweener)) return;

        Insert(lastPosition, tweener);
        // The delay already includes the offset added by Insert, so this gives the end time.
        // Example: append duration 1, delay 0, which sets this to 1. Then append duration 2, delay
        // 0.5: its delay becomes 1.5, and this becomes 3.5.
        lastPosition = tweener.duration + tweener.delay;
    }

    public void Insert(float atPosition, EgoTweener tweener)
    {
        if (!mTweens.Contains(tweener))
        {
            tweener.isSequenced = true;
            // The delay is changed in place on the tweener. Inserting the same tweener again after
            // Clear adds the offset a second time. Insert does not move lastPosition.
            tweener.delay += atPosition;
            tweener.OnComplete(OnOnceFinished, true);
            // The tweener is held paused until the sequence plays, and Play unpauses it.
            tweener.Pause();
            mTweens.Add(tweener);
        }
    }

    public void Insert(EgoTweener tweener)
    {
        Insert(0, tweener);
    }

    /// <summary>
    /// Play the tweens sequentially.
    /// </summary>
    public void Play()
    {
        Play(true);
    }

    /// <summary>
    /// Manually activate the tweening process, reversing it if necessary.
    /// </summary>
    public void Play(bool forward)
    {
        // The counter restarts at the full count on every Play. Playing again while tweens are
        // still running therefore resets the pending count.
        mActive = 0;

        // An empty sequence reports completion immediately, from inside Play.
        if (mTweens.Count == 0)
        {
            AllComplete();
            return;
        }

        for (int i = 0, imax = mTweens.Count; i < imax; ++i)
        {
            EgoTweener t = mTweens[i];
            ++mActive;

            if (t.IsPause)
            {
                t.UnPause();
            }

            t.Play(forward);
        }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Stop()
    {
        Stop(false);
    }

    /// <summary>
    /// Manually stop the tween.
    /// </summary>
    public void Stop(bool resetToBegining)
    {
        List<EgoTweener> tweeners = GetTweeners();

        for (int i = 0, imax = tweeners.Count; i < imax; ++i)
        {
            tweeners[i].Stop(resetToBegining);
        }
    }

    public void Toggle()
    {
        List<EgoTweener> tweeners = GetTweeners();

        for (int i = 0, imax = tweeners.Count; i < imax; ++i)
        {
            tweeners[i].Toggle();
        }
    }

    /// <summary>
    /// Manually reset the tweener's state to the beginning.
    /// If the tween is playing forward, this means the tween's start.
    /// If the tween is playing in reverse, this means the tween's end.
    /// </summary>
    public void SetupToBeginning()
    {
        List<EgoTweener> tweeners = GetTweeners();

        for (int i = 0, imax = tweeners.Count; i < imax; ++i)
        {
            tweeners[i].SetupToBeginning();
        }
    }

    /// <summary>
    /// Manually reset the tweener's state to the end of the tween.
    /// </summary>
    public void SetupToEnd()
    {
        List<EgoTweener> tweeners = GetTweeners();

        for (int i = 0, imax = tweeners.Count; i < imax; ++i)
        {
            tweeners[i].SetupToEnd();
        }
    }

    /// <summary>
    /// Set a delegate method to call when the sequence finishes.
    /// </summary>
    public void OnComplete(EventDelegate.Callback callback)
    {
        // Set replaces every existing finished callback. Use AddOnFinished to keep the earlier
        // ones.
        this.SetOnFinished(callback);
    }

    /// <summary>
    /// 终止序列中的所有补间(Kill all tweens in this sequence)
    /// </summary>
    public void Kill()
    {
        List<EgoTweener> tweeners = GetTweeners();

        for (int i = 0, imax = tweeners.Count; i < imax; ++i)
        {
            tweeners[i].Kill();
        }

        // The tweeners keep the OnOnceFinished callback, unlike in Clear, and the finished
        // callbacks are dropped.
        Clean();
    }

    /// <summary>
    /// 清除(Clear this sequence)
    /// </summary>
    public void Clear()
    {
        List<EgoTweener> tweeners = GetTweeners();

        for (int i = 0, imax = tweeners.Count; i < imax; ++i)
        {
            tweeners[i].RemoveOnFinished(OnOnceFinished);
        }

        Clean();
    }

    private void Clean()
    {
        lastPosition = 0;
        mTweens.Clear();
        RemoveAllOnFinished();
    }

    private void OnOnceFinished()
    {
        // Each tweener completion decrements the counter once. Reaching zero fires the finished
        // callbacks exactly at the last one.
        if (--mActive == 0)
        {
            AllComplete();
        }
    }

    private void AllComplete()
    {
        EventDelegate.Execute(onFinished);
    }

    private List<EgoTweener> GetTweeners()
    {
        return mTweens;
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

    public void RemoveOnFinished(EventDelegate.Callback del) { EventDelegate.Remove(onFinished, del); }

    public void RemoveAllOnFinished() { onFinished.Clear(); }
}
