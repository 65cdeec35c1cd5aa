/*
 * When the base unlock check fires, reports each listed achievement. It reads the achievement's
 * totalCount from config. Single-step achievements are unlocked or cleared directly, depending on
 * isAdd. Multi-step ones get reportCount reported against that maximum, with isAdd passed through.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class ReportAchievementByGameIds : BaseUnlockCheck
{
    public List<string> unlockAchievementIds;
    private IEnumerable AchievementIdList => Visitor.GameData.AchievementIds;
    public bool isAdd = true;
    public uint reportCount = 1;
    protected override void Unlock()
    {
        base.Unlock();
        foreach (string id in unlockAchievementIds)
        {
            var social = Visitor.Social;
            uint maxCount = (uint)CSVConfig<AchievementVO, AchievementCfg>.Instance.GetData(id).totalCount;
            // A totalCount of 1 unlocks at once; a totalCount of 5 with reportCount 1 reports one
            // step of 5.
            if (maxCount == 1)
            {
                if (isAdd)
                {
                    social.UnlockAchievement(id);
                }
                else
                {
                    social.CleanAchievement(id);
                }
            }
            else
            {
                social.ReportAchievementProgress(id, reportCount, maxCount, isAdd);
            }
        }
    }
}
