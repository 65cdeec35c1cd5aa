/*
 * Shows achievement notifications one at a time from a queue. While enabled it listens for the
 * social unlock and progress events, builds a localized title and text from the achievement
 * config, and appends a ThreadContent to threadList. CheckNext takes the oldest entry only when no
 * board is open, and ShowBy fills the labels and plays the show tween forward. When the tween
 * finishes forward, OnShowed schedules Close after closeDelay; when it finishes backward, OnClosed
 * calls CheckNext again, so the queue drains in arrival order. The isOpened flag tells
 * OnTweenFinished which direction just ended.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AchieveBoard : BaseObject
{
    public GameObject target;
    public EgoPlayTween showTween;
    public LocalizationLabel titleLabel;
    public LocalizationLabel descLabel;
    public ImageItem iconTex;
    private bool isOpened;
    public float closeDelay = 3f;
    public UnityEvent onShowingHandle;
    public UnityEvent onHidingHandle;
    /// <summary>
    /// Pending notifications in arrival order; index 0 is the next one shown.
    /// </summary>
    private List<ThreadContent> threadList = new List<ThreadContent>();

    protected override void OnAwake()
    {
        base.OnAwake();
        target.gameObject.SetActive(false);
        // Both the forward and the backward end of the tween come back through OnTweenFinished.
        showTween.AddOnFinished(OnTweenFinished);
    }

    private void Test()
    {
        AddThread("测试", $"测试{Random.Range(0,100)}", "AchievementIcon/lock", true);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // These handlers are added on enable and removed on disable, so they stay paired and a
        // re-enabled board does not subscribe twice.
        Visitor.Social.On_AchievementUnlockHandle += OnAchievementCompleteHandle;
        Visitor.Social.On_AchievementProgressHandle += OnAchievementProgressHandle;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Visitor.Social.On_AchievementUnlockHandle -= OnAchievementCompleteHandle;
        Visitor.Social.On_AchievementProgressHandle -= OnAchievementProgressHandle;
    }

    private void OnAchievementCompleteHandle(string id)
    {
        var data = CSVConfig<AchievementVO, AchievementCfg>.Instance.GetData(id);
        // An id with no config row is dropped and nothing is queued.
        if (data == null) return;
        var localization = LocalizationManager.Instance;
        string title = localization.GetLocalization(data.title);
        string content = localization.GetLocalization(data.unlockDesc);
        // The unlock path also records the id in save data and passes useAudio true; the progress
        // path passes false, so only unlocks play the sound.
        Visitor.GameSaveData.UnlockGame(id);
        AddThread(title, content, data.IconPath,true);
    }

    private void OnAchievementProgressHandle(string id, uint curProgress, uint maxProgress)
    {
        var data = CSVConfig<AchievementVO, AchievementCfg>.Instance.GetData(id);
        if (data == null) return;
        var localization = LocalizationManager.Instance;
        string title = localization.GetLocalization(data.title);
        string content = localization.GetLocalization(data.lockDesc);
        // lockDesc is used as a format string with {0} as the current count and {1} as the
        // maximum, so progress 3 of 10 turns "{0}/{1}" into "3/10".
        content = string.Format(content, curProgress, maxProgress);
        AddThread(title, content, data.IconPath,false);
    }
    
    private void AddThread(string title,string content, string icon,bool useAudio)
    {
        var thread = new ThreadContent()
        {
            title = title,
            content = content,
            icon = icon,
            useAudio = useAudio,
        };
        threadList.Add(thread);
        // If a board is already open, CheckNext returns at once and the entry waits until
        // OnClosed.
        CheckNext();
    }

    private void OnTweenFinished()
    {
        // Show and Close set isOpened before playing the tween, so its value here names the
        // direction that just finished.
        if (isOpened)
        {
            OnShowed();
        }
        else
        {
            OnClosed();
        }
    }

    private void Show()
    {
        isOpened = true;
        showTween.Play(true);
        onShowingHandle?.Invoke();
    }

    private void Close()
    {
        isOpened = false;
        showTween.Play(false);
        onHidingHandle?.Invoke();
    }

    private void OnShowed()
    {
        // Cancelling first keeps only one pending Close, even if OnShowed runs again.
        CancelInvoke(nameof(Close));
        Invoke(nameof(Close), closeDelay);
    }

    private void OnClosed()
    {
        CheckNext();
    }

    private void CheckNext()
    {
        // While a board is on screen nothing is dequeued.
        if (isOpened) return;
        if (threadList.Count > 0)
        {
            // ShowBy sets isOpened through Show, so later calls wait until this entry closes.
            ShowBy(threadList[0]);
            threadList.RemoveAt(0);
        }
    }

    private void ShowBy(ThreadContent thread)
    {
        titleLabel.ChangeText(thread.title);
        descLabel.ChangeText(thread.content);
        iconTex.SetPath(thread.icon, true);
        if (thread.useAudio) Visitor.Audio.Sound.Play("GameSystem_AchievementUnlocked", false, null);
        Show();
    }

    /// <summary>
    /// One queued notification; useAudio decides whether the unlock sound plays when it is shown.
    /// </summary>
    public class ThreadContent
    {
        public string icon;
        public string title;
        public string content;
        public bool useAudio;
    }
}
