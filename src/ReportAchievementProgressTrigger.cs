/*
 * On turn-on, reports each listed achievement that is not yet unlocked. Single-step achievements
 * (totalCount 1) are unlocked or cleared according to isAdd. Others get reportCount reported
 * against totalCount.
 */
using System.Collections;
using System.Collections.Generic;

public class ReportAchievementProgressTrigger : TriggerObject
{
    public List<string> unlockAchievementIds;
    private IEnumerable AchievementIdList => Visitor.GameData.AchievementIds;
    public bool isAdd = true;
    public uint reportCount = 1;
    
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        foreach (string id in unlockAchievementIds)
        {
            var social = Visitor.Social;
            //已经解锁的成就不再计算
            if (social.IsAchievementUnlocked(id))
            {
                // Because of this skip, isAdd false leaves already unlocked achievements as they
                // are.
                continue;
            }
            // For example, totalCount 10 with reportCount 2 reports two steps toward 10.
            uint maxCount = (uint)CSVConfig<AchievementVO, AchievementCfg>.Instance.GetData(id).totalCount;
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
