/*
 * Holds the game's progress in one Data object and stores it as JSON under a single key in the
 * owning save store. After loading, the pill set is rebuilt from its list form and diary pages
 * flagged as open by default are unlocked; before saving, the set is copied back into the list.
 * Mutators add ids to or remove ids from the Data lists, mark the save dirty and, for several of
 * them, dispatch game events. One of these is the game unlock event that the unlock checks and
 * animation controls listen for.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Sirenix.Utilities;
using UnityEngine;

public class GameSaveData : SubSaveData<GameSaveData>
{
    private const string SAVE_KEY = "GameSaveData";

    protected override void OnLoadAfterHandle(string slotName)
    {
        base.OnLoadAfterHandle(slotName);

        Debug.Log(SAVE_KEY);
        // A missing key reads as an empty string, which yields a fresh Data instead of a parse.
        var jsonData = Owner.GetString(SAVE_KEY, "");
        Debug.Log(jsonData);
        if (!string.IsNullOrEmpty(jsonData))
        {
            CurrentData = this.FromJson<Data>(jsonData);
        }
        else
        {
            CurrentData = new Data();
        }

        // UnlockedPills is ignored by JSON, so it is refilled from the list that was loaded; the
        // HashSet drops duplicates.
        CurrentData.UnlockedPills.AddRange(CurrentData.unlockedPillsList);
        // Runs after every load so default diary pages are present even in saves made before they
        // existed; no event is sent.
        CheckInitDefaultData();
    }

    protected override void OnSaveBeforeHandle(string slotName)
    {
        base.OnSaveBeforeHandle(slotName);

        // Clearing first stops the list from gaining another copy of the set on every save.
        CurrentData.unlockedPillsList.Clear();
        var unlockedPills = CurrentData.UnlockedPills;
        if (unlockedPills != null && unlockedPills.Count > 0)
        {
            CurrentData.unlockedPillsList.AddRange(CurrentData.UnlockedPills);
        }

        Owner.SetString(SAVE_KEY, ToJson(CurrentData));
    }

    protected override void OnDataDeletedHandle()
    {
        base.OnDataDeletedHandle();

        // After a reset, defaults are reapplied and game unlocks are re-derived from the
        // platform's achievement state.
        CurrentData = new Data();
        CheckInitDefaultData();
        CheckUnlockedAchievement();
    }

    /// <summary>
    /// 设置记录存档
    /// </summary>
    /// <param name="hasRecord"></param>
    public void SetHasRecord(bool hasRecord)
    {
        CurrentData.hasRecord = hasRecord;
        SetDirty();
    }

    /// <summary>
    /// 当前关卡
    /// </summary>
    public string CurrentLevel
    {
        get { return CurrentData.currentLevel; }
        set
        {
            CurrentData.currentLevel = value;
            SetDirty();
        }
    }

    #region 收集相关
    /// <summary>
    /// 收集道具
    /// </summary>
    /// <param name="propId"></param>
    public void AddProp(string propId)
    {
        // Null, empty or already held ids change nothing and send no event.
        if (string.IsNullOrEmpty(propId))
        {
            return;
        }

        if (HasProp(propId))
        {
            return;
        }

        CurrentData.collectProps.Add(propId);
        SetDirty();

        PropChanged(propId, true);
    }

    /// <summary>
    /// 删除道具
    /// </summary>
    public void DeleteProp(string propId)
    {
        if (string.IsNullOrEmpty(propId))
        {
            return;
        }

        if (!HasProp(propId))
        {
            return;
        }

        CurrentData.collectProps.Remove(propId);
        SetDirty();

        PropChanged(propId, false);
    }

    private void PropChanged(string propId, bool isAdd)
    {
        Visitor.GameEvent.DispatchEvent("Event_PropChanged", propId, isAdd);
    }

    /// <summary>
    /// 是否拥有道具
    /// </summary>
    /// <param name="propId"></param>
    /// <returns></returns>
    public bool HasProp(string propId)
    {
        return CurrentData.collectProps.Contains(propId);
    }

    /// <summary>
    /// True if the prop is still held or has been used, where used means the game id matched to the
    /// prop is unlocked.
    /// </summary>
    public bool HadProp(string propId)
    {
        return HasProp(propId) || IsPropUsed(propId);
    }

    public bool HadProps(List<string> propIds)
    {
        // An empty list returns true.
        foreach (var propId in propIds)
        {
            if (!HadProp(propId))
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 解锁
    /// <summary>
    /// 道具是否已使用
    /// </summary>
    public bool IsPropUsed(string propId)
    {
        var gameId = Visitor.GameData.GetPropMatchGameId(propId);
        return GameIsUnLock(gameId);
    }

    public void UnlockGame(string gameId)
    {
        UnlockGame(gameId, true, true);
    }

    /// <summary>
    /// A call that would not change state returns early, with no dirty mark and no event. Only
    /// unlocking can dispatch Event_UnlockGame; removal never does. Example: UnlockGame("g") on a
    /// locked g adds it and sends the event, while a second call stops at the equality check.
    /// </summary>
    public void UnlockGame(string gameId, bool unLock, bool sendEvent = true)
    {
        if (string.IsNullOrEmpty(gameId))
        {
            return;
        }

        if (GameIsUnLock(gameId) == unLock)
        {
            return;
        }

        if (unLock)
        {
            CurrentData.unlockGameIds.Add(gameId);
        }
        else
        {
            CurrentData.unlockGameIds.Remove(gameId);
        }
        SetDirty();

        if (unLock & sendEvent)
        {
            Visitor.GameEvent.DispatchEvent("Event_UnlockGame", gameId);
        }
    }

    /// <summary>
    /// 是否全部解锁游戏
    /// </summary>
    /// <param name="gameIds"></param>
    /// <returns></returns>
    public bool GameIsAllUnlock(List<string> gameIds)
    {
        foreach (var gameId in gameIds)
        {
            if (!GameIsUnLock(gameId))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 游戏是否已解锁
    /// </summary>
    /// <param name="gameId"></param>
    /// <returns></returns>
    public bool GameIsUnLock(string gameId)
    {
        return CurrentData.unlockGameIds.Contains(gameId);
    }
    public void UnlockAnimationId(string animId)
    {
        UnlockAnimationId(animId, true, true);
    }

    /// <summary>
    /// Same pattern as UnlockGame, applied to animation ids and dispatching Event_UnlockAnimation.
    /// </summary>
    public void UnlockAnimationId(string animId, bool unLock, bool sendEvent = true)
    {
        if (string.IsNullOrEmpty(animId))
        {
            return;
        }

        if (AnimIdIsUnlock(animId) == unLock)
        {
            return;
        }

        if (unLock)
        {
            CurrentData.unlockAnimIds.Add(animId);
        }
        else
        {
            CurrentData.unlockAnimIds.Remove(animId);
        }
        SetDirty();

        if (unLock & sendEvent)
        {
            Visitor.GameEvent.DispatchEvent("Event_UnlockAnimation", animId);
        }
    }

    /// <summary>
    /// 动画id是否已解锁
    /// </summary>
    /// <param name="animId"></param>
    /// <returns></returns>
    public bool AnimIdIsUnlock(string animId)
    {
        return CurrentData.unlockAnimIds.Contains(animId);
    }

    /// <summary>
    /// 检查解锁状态
    /// </summary>
    private void CheckUnlockedAchievement()
    {
        var achievements = CSVConfig<AchievementVO, AchievementCfg>.Instance.GetConfigList();
        var social = Visitor.Social;

        // For each configured achievement, a platform-unlocked one has its id unlocked as a game
        // id without an event; any other has its platform entry cleared. Achievement ids therefore
        // double as game ids.
        foreach (var achie in achievements)
        {
            if (social.IsAchievementUnlocked(achie.id))
            {
                UnlockGame(achie.id, true, false);
            }
            else
            {
                social.CleanAchievement(achie.id);
            }
        }
    }
    #endregion

    #region 找到科学家
    /// <summary>
    /// 找到科学家
    /// </summary>
    /// <param name="scientistId"></param>
    public void FoundScientist(string scientistId)
    {
        FoundScientist(scientistId, true);
    }

    /// <summary>
    /// Returns early when the state already matches, and never sends an event.
    /// </summary>
    public void FoundScientist(string scientistId, bool founded)
    {
        if (string.IsNullOrEmpty(scientistId))
        {
            return;
        }

        if (ScientistWasFounded(scientistId) == founded)
        {
            return;
        }

        if (founded)
        {
            CurrentData.foundedScientistIds.Add(scientistId);
        }
        else
        {
            CurrentData.foundedScientistIds.Remove(scientistId);
        }

        SetDirty();
    }

    /// <summary>
    /// 科学家已被找到
    /// </summary>
    /// <param name="scientistId"></param>
    /// <returns></returns>
    public bool ScientistWasFounded(string scientistId)
    {
        return CurrentData.foundedScientistIds.Contains(scientistId);
    }

    public int FoundedScientistCount => CurrentData.foundedScientistIds.Count;
    #endregion

    public void SetLevelIsEntered(string sceneName)
    {
        if(IsLevelEntered(sceneName))
        {
            return;
        }

        CurrentData.enteredLevels.Add(sceneName);
    }

    public bool IsLevelEntered(string sceneName)
    {
        return CurrentData.enteredLevels.Contains(sceneName);
    }

    #region 仙草相关

    /// <summary>
    /// 已解锁仙草数量
    /// </summary>
    public int UnlockedPillCount  => CurrentData.UnlockedPills.Count;
    /// <summary>
    /// 已使用仙丹数量
    /// </summary>
    public int UsedPillCount => CurrentData.usedPillCount;
    /// <summary>
    /// 未使用仙丹数量
    /// </summary>
    public int UnusedPillCount => UnlockedPillCount - UsedPillCount;

    public List<string> UnlockedDiaryPages => CurrentData.unlockedDiaryPages;
    public int DiaryUnlockedPagesCount => CurrentData.unlockedDiaryPages.Count;

    public int DiaryViewPage => CurrentData.viewPage;
    /// <summary>
    /// 检查默认解锁的日记页
    /// </summary>
    public void CheckInitDefaultData()
    {
        var diaryPages = CSVConfig<DiaryVO, DiaryCfg>.Instance.GetConfigList();
        foreach (var diaryVO in diaryPages)
        {
            if (diaryVO.OpenDefault)
            {
                var id = diaryVO.Id;
                // sendEvent is false, so default pages are added silently.
                UnlockDiaryPage(id, false);
            }
        }
    }

    public bool HasAllPillUnlock()
    {
        // Compares counts only, not which ids are held.
        return CSVConfig<PillVO, PillCfg>.Instance.ConfigList.Count == UnlockedPillCount;
    }

    public bool HasAllPillUsed()
    {
        return CSVConfig<PillVO, PillCfg>.Instance.ConfigList.Count == UsedPillCount;
    }

    /// <summary>
    /// 获取一个仙草
    /// </summary>
    public void GetOnePill(string pillId)
    {
        // An id that is already held returns before any event or dirty mark.
        if (IsPillGot(pillId)) return;
        CurrentData.UnlockedPills.Add(pillId);
        Visitor.GameEvent.DispatchEvent("UnlockedPill");
        SetDirty();
    }

    /// <summary>
    /// 仙丹是否已获得
    /// </summary>
    /// <param name="pillId"></param>
    /// <returns></returns>
    public bool IsPillGot(string pillId)
    {
        return CurrentData.UnlockedPills.Contains(pillId);
    }

    /// <summary>
    /// 使用一个仙丹
    /// </summary>
    public void UseOnePill()
    {
        // Nothing checks for an unused pill before incrementing. The new count is the config key,
        // so the first use looks up entry 1, then 2, and so on.
        CurrentData.usedPillCount++;
        SetDirty();
        var cfg = CSVConfig<PillVO, PillCfg>.Instance;
        var pillVo = cfg.GetData(UsedPillCount);
        // When no config entry exists for the new count, the diary unlock is skipped but UsedPill
        // is still sent.
        if (pillVo != null)
        {
            UnlockDiaryPages(pillVo.UnlockDiary);
        }
        Visitor.GameEvent.DispatchEvent("UsedPill");
    }

    public void UnlockDiaryPages(List<string> diaryPagesToUnlock)
    {
        // Pages are added silently one by one. A single UnlockDiaryPage event then carries the
        // whole requested list, including ids that were empty or already unlocked, followed by
        // DiaryBookChanged.
        foreach (var pageId in diaryPagesToUnlock)
        {
            UnlockDiaryPage(pageId, false);
        }
        Visitor.GameEvent.DispatchEvent("UnlockDiaryPage", diaryPagesToUnlock);
        DiaryBookChanged();
    }

    private void UnlockDiaryPage(string pageId, bool sendEvent)
    {
        if (string.IsNullOrEmpty(pageId)) return;
        if (IsDiaryPageUnlocked(pageId)) return;
        CurrentData.unlockedDiaryPages.Add(pageId);
        SetDirty();

        if (sendEvent)
        {
            Visitor.GameEvent.DispatchEvent("UnlockDiaryPage", new List<string>() { pageId });
        }
    }

    public void ChangeDiaryViewPage(int page)
    {
        // The page is stored as given; no range is checked.
        CurrentData.viewPage = page;
        SetDirty();
    }

    public bool IsDiaryPageUnlocked(string pageId)
    {
        return CurrentData.unlockedDiaryPages.Contains(pageId);
    }

    private void DiaryBookChanged()
    {
        Visitor.GameEvent.DispatchEvent("DiaryBookChanged");
    }



    #endregion
    #region Data
    /// <summary>
    /// Replaced on load and on data deletion, so a reference taken earlier keeps pointing at the
    /// old object.
    /// </summary>
    public Data CurrentData
    {
        get;
        private set;
    } = new Data();

    public class Data
    {
        /// <summary>
        /// 存档记录
        /// </summary>
        public bool hasRecord;

        /// <summary>
        /// 当前游戏关卡
        /// </summary>
        public string currentLevel;

        // 仙草

        [JsonIgnore] public HashSet<string> UnlockedPills { get; set; } = new HashSet<string>();
        /// <summary>
        /// The serialized form of UnlockedPills, stored under the JSON name unlockedPills; it
        /// matches the set only right after a load or a save.
        /// </summary>
        [JsonProperty("unlockedPills")] public List<string> unlockedPillsList { get; set; } = new List<string>();

        /// <summary>
        /// 已使用仙丹数量
        /// </summary>
        public int usedPillCount;

        /// <summary>
        /// 日记视图的页码
        /// </summary>
        public int viewPage;

        // 日记
        public List<string> unlockedDiaryPages = new List<string>();

        /// <summary>
        /// 收集的道具
        /// </summary>
        public List<string> collectProps = new List<string>();

        /// <summary>
        /// Unlocked game ids; also filled from achievements on data deletion and read by
        /// IsPropUsed.
        /// </summary>
        public List<string> unlockGameIds = new List<string>();
        /// <summary>
        /// Animation ids already played once; BaseAnimControl uses membership here to choose the
        /// first-time or repeat path.
        /// </summary>
        public List<string> unlockAnimIds = new List<string>();

        /// <summary>
        /// 找到的科学家
        /// </summary>
        public List<string> foundedScientistIds = new List<string>();

        /// <summary>
        /// 进入过的关卡
        /// </summary>
        public List<string> enteredLevels = new List<string>();
    }
    #endregion
}
