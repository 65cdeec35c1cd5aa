/*
 * Base for a platform's achievement service: the public show, unlock and reset calls forward to
 * abstract per-platform implementations, and Init stores a completion callback that subclasses
 * fire through InitFinishCallBack once their OnInitHandle work is done. By default, achievement
 * progress is kept locally as a float in the global save data, under a key built from the
 * achievement id.
 */
using System;
using UnityEngine;

public abstract class BaseSocialPlatform
{
    private Action _initFinish;


    protected abstract void OnShowAchProgressImplement(string achievementId, uint nCurProgress, uint nMaxProgress);

    protected abstract void OnUnlockAchievementImplement(string achievementId);

    protected abstract void OnCleanAchievementImplement(string achievementId);


    public void Init(Action initFinish)
    {
        this._initFinish = initFinish;
        OnInitHandle();
    }

    ~BaseSocialPlatform()
    {
        this._initFinish = null;
    }

    internal float Internal_GetAchieveProgress(string achievementId)
    {
        return OnGetAchieveProgress(achievementId);
    }

    internal void Internal_SetAchieveProgress(string achievementId, float progress)
    {
        OnSetAchieveProgress(achievementId, progress);
    }

#region 本地键值对方式保存成就进度
    /// <summary>
    /// 获取成就进度保存Key
    /// </summary>
    protected string GetAchievementSaveKey(string achievementId)
    {
        // For example, id "win10" is stored under "EAchieve_win10".
        return "EAchieve_" + achievementId;
    }

#endregion


    #region 对外的方法实现
    public void ShowAchievementProgress(string id, uint curprogress, uint maxprogress)
    {
        OnShowAchProgressImplement(id, curprogress, maxprogress);
    }

    public void UnlockAchievement(string id)
    {
        OnUnlockAchievementImplement(id);
    }

    public void ResetAchievement(string id)
    {
        OnCleanAchievementImplement(id);
    }

    #endregion

    protected void InitFinishCallBack()
    {
        // Init may be given a null callback, in which case completion is not reported to anyone.
        if (_initFinish != null)
        {
            _initFinish();
        }
    }

    //初始化逻辑
    protected virtual void OnInitHandle()
    {

    }

    protected virtual float OnGetAchieveProgress(string achievementId)
    {
        var key = GetAchievementSaveKey(achievementId);
        // An id with no saved value reads as 0.
        return Visitor.SaveData.Global.GetFloat(key, 0);
    }

    protected virtual void OnSetAchieveProgress(string achievementId, float progress)
    {
        //任务进度不的超出100%
        progress = Mathf.Min(progress, 100);
        // Only the upper bound is clamped: 150 is stored as 100, while negative values are stored
        // unchanged.
        var key = GetAchievementSaveKey(achievementId);
        Visitor.SaveData.Global.SetFloat(key, progress);
    }


}
