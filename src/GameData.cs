using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 游戏数据：小游戏、动画、成就的 Id 列表，以及道具、小游戏、动画之间的对应关系
/// </summary>
[CreateAssetMenu(fileName = "GameData", menuName = "Ego/Game Data")]
public class GameData : BaseScriptableObject
{
    [Serializable]
    public class IdMatch
    {
        public string key;
        public string value;
    }

    [Tooltip("科学家成就Id")]
    public string scientistAchievementId;

    [Tooltip("小游戏Id对应的动画Id")]
    public List<IdMatch> gameAnimMatches = new List<IdMatch>();

    [Tooltip("道具Id对应的小游戏Id")]
    public List<IdMatch> propGameMatches = new List<IdMatch>();

    /// <summary>
    /// Evaluated lazily, so the CSV config list is read again each time the sequence is enumerated.
    /// </summary>
    public IEnumerable GameIds => CSVConfig<GameIdVO, GameIdCfg>.Instance.GetConfigList().Select(vo => vo.Id);

    public IEnumerable AnimIds => CSVConfig<AnimationIdVO, AnimationIdCfg>.Instance.GetConfigList().Select(vo => vo.Id);

    public IEnumerable AchievementIds => CSVConfig<AchievementVO, AchievementCfg>.Instance.GetConfigList().Select(vo => vo.id);

    /// <summary>
    /// 没有配置时返回空字符串
    /// </summary>
    public string GetGameIdMatchAnimId(string gameId)
    {
        return GetMatch(gameAnimMatches, gameId);
    }

    public string GetPropMatchGameId(string propId)
    {
        return GetMatch(propGameMatches, propId);
    }

    private static string GetMatch(List<IdMatch> matches, string key)
    {
        // The first pair with this key wins and later duplicates are ignored; keys compare
        // exactly, case included.
        var match = matches.FirstOrDefault(m => m.key == key);
        // With no match the result is an empty string, never null.
        return match != null ? match.value : "";
    }
}
