/*
 * Keeps achievement state behind a pluggable BaseSocialPlatform, which stores each achievement's
 * progress as a percent, where 100 or more means unlocked. Init hands the platform a callback;
 * when it fires, the configured achievements are replayed to the platform and then the caller's
 * callback runs. Reports go through ReportAchievementProgress, which turns counts into percents,
 * stores them, and routes completion to UnlockAchievement, which raises the unlock event; a reset
 * clears every configured achievement.
 */
using System;
using UnityEngine;

public class SocialManager
{
    private static SocialManager _instance;
    public static SocialManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SocialManager();
            }
            return _instance;
        }
    }

    public delegate void AchievementProgressHandle(string id, uint curProgress, uint maxProgress);
    public event AchievementProgressHandle On_AchievementProgressHandle;

    public delegate void AchievementUnlockHandle(string id);
    public event AchievementUnlockHandle On_AchievementUnlockHandle;

    public delegate void AchievementResetHandle();
    public event AchievementResetHandle On_AchievementResetHandle;

    private BaseSocialPlatform _socialPlatform;
    public void Init(BaseSocialPlatform socialPlatform, Action initFinish)
    {
        _initFinish = initFinish;
        this._socialPlatform = socialPlatform;
        // With no platform the error is logged and initFinish is never invoked.
        if (_socialPlatform == null)
        {
            Debug.LogError("未实现SocialPlatform！");
        }
        else
        {
            _socialPlatform.Init(OnInitFinish);
        }
    }

    private Action _initFinish;
    private void OnInitFinish()
    {
        this.CheckUnlockData();
        // The callback is cleared before it runs, so each Init's callback fires at most once even
        // if the platform reports completion again.
        var initFinish = _initFinish;
        _initFinish = null;
        initFinish?.Invoke();
    }

    /// <summary>
    /// 检查已解锁的成就(只针对进度型的成就)
    /// </summary>
    private void CheckUnlockData()
    {
        if (_socialPlatform == null)
        {
            return;
        }

        var vos = CSVConfig<AchievementVO, AchievementCfg>.Instance.GetConfigList();
        foreach (var achievementVo in vos)
        {
            // Config rows with totalCount above 1 are progress achievements, and their stored
            // percent is turned back into a count: 40% of 5 gives 2, shown as 2/5.
            if (achievementVo.totalCount > 1)
            {
                var achievementId = achievementVo.id;
                var progress = this.GetAchieveProgress(achievementId);

                if (progress >= 100)
                {
                    _socialPlatform.UnlockAchievement(achievementVo.id);
                    continue;
                }

                var maxProgress = Convert.ToUInt32(achievementVo.totalCount);
                var curProgress = Convert.ToUInt32(Math.Round(progress * maxProgress / 100));

                _socialPlatform.ShowAchievementProgress(achievementId, curProgress, maxProgress);
            }
            else if (this.IsAchievementUnlocked(achievementVo.id))
            {
                _socialPlatform.UnlockAchievement(achievementVo.id);
                continue;
            }
        }
    }

    /// <summary>
    /// 成就进度 (isAdd 每次都添加吗)
    /// </summary>
    public void ReportAchievementProgress(string achievementId, uint currentCount, uint totalCount, bool isAdd)
    {
        if (isAdd)
        {
            // In add mode the stored percent is turned back into a count and added: stored 40%,
            // total 5 and currentCount 1 give 2 + 1 = 3, shown as 3/5 and stored as 60%.
            var deltaCount = Convert.ToUInt32(Math.Round((GetAchieveProgress(achievementId) * totalCount / 100)));
            currentCount += deltaCount;
        }

        // The indicator is shown before the percent overload checks whether the achievement is
        // already complete.
        this.ShowAchievementProgress(achievementId, currentCount, totalCount);
        var progress = currentCount / (float)totalCount * 100;
        this.ReportAchievementProgress(achievementId, progress, false);
    }

    /// <summary>
    /// 成就进度 (isAdd 每次都添加吗)
    /// </summary>
    public void ReportAchievementProgress(string achievementId, float progress, bool isAdd)
    {
        var achieveProgress = GetAchieveProgress(achievementId);
        if (achieveProgress >= 100)
        {
            return;
        }

        if (isAdd)
        {
            // Add mode treats progress as a percent increment on top of the stored value.
            progress += achieveProgress;
        }

        if (progress >= 100)
        {
            // Reaching 100 goes through UnlockAchievement so the platform unlock and the event
            // happen, rather than only storing the percent.
            this.UnlockAchievement(achievementId);
        }
        else
        {
            this.SetAchieveProgress(achievementId, progress);
        }
    }

    /// <summary>
    /// 解锁成就
    /// </summary>
    public void UnlockAchievement(string achievementId)
    {
        if (this.IsAchievementUnlocked(achievementId))
        {
            return;
        }

        // Storing 100 is what makes IsAchievementUnlocked and later reports treat this achievement
        // as done.
        this.SetAchieveProgress(achievementId, 100);
        _socialPlatform?.UnlockAchievement(achievementId);

        if (On_AchievementUnlockHandle != null)
            On_AchievementUnlockHandle(achievementId);
    }

    /// <summary>
    /// 清除成就
    /// </summary>
    public void CleanAchievement(string achievementId)
    {
        this.SetAchieveProgress(achievementId, 0);
        // Only the platform is reset here; no event is raised for each achievement.
        _socialPlatform?.ResetAchievement(achievementId);
    }

    /// <summary>
    /// 获取进度
    /// </summary>
    public float GetAchieveProgress(string achievementId)
    {
        // Falls back to 0 when no platform is set.
        return _socialPlatform?.Internal_GetAchieveProgress(achievementId) ?? 0;
    }

    /// <summary>
    /// 是否解锁该成就
    /// </summary>
    public bool IsAchievementUnlocked(string achievementId)
    {
        return this.GetAchieveProgress(achievementId) >= 100;
    }

    /// <summary>
    /// 重置所有成就
    /// </summary>
    public void ResetAllAchievement()
    {
        //清楚所有成就 只清除策划表里的
        var vos = CSVConfig<AchievementVO, AchievementCfg>.Instance.GetConfigList();
        foreach (var achievementVo in vos)
        {
            this.CleanAchievement(achievementVo.id);
        }

        // The reset event fires once, after every configured achievement has been cleared.
        On_AchievementResetHandle?.Invoke();
    }

    /// <summary>
    /// 显示成就进度
    /// </summary>
    private void ShowAchievementProgress(string achievementId, uint nCurProgress, uint nMaxProgress)
    {
        _socialPlatform?.ShowAchievementProgress(achievementId, nCurProgress, nMaxProgress);

        // Listeners receive the raw counts, not the percent.
        if (On_AchievementProgressHandle != null)
            On_AchievementProgressHandle(achievementId, nCurProgress, nMaxProgress);
    }

    /// <summary>
    /// 设置成就进度
    /// </summary>
    private void SetAchieveProgress(string achievementId, float progress)
    {
        _socialPlatform?.Internal_SetAchieveProgress(achievementId, progress);
    }

    public BaseSocialPlatform ActivePlatform => _socialPlatform;
}
