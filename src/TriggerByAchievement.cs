/*
 * Forwards turn-on and turn-off to one of two triggers. afterTrigger is used when every listed
 * achievement is unlocked, beforeTrigger otherwise, and a null target is skipped. The state is
 * read again at turn-off. If the achievements were unlocked in between, turn-off reaches
 * afterTrigger and beforeTrigger stays on.
 */
using System.Collections;
using System.Collections.Generic;

public class TriggerByAchievement : TriggerObject
{
    public List<string> achievementIds;
    public TriggerObject beforeTrigger;
    public TriggerObject afterTrigger;
    private IEnumerable AchievementIdList => Visitor.GameData.AchievementIds;
    
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        if (!Visitor.Social.IsAchievementAllUnlocked(achievementIds))
        {
            if (beforeTrigger != null)
            {
                beforeTrigger.TurnOn();
            }
        }
        else
        {
            if (afterTrigger != null)
            {
                afterTrigger.TurnOn();
            }
        }
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        // Evaluated afresh, not remembered from turn-on.
        if (!Visitor.Social.IsAchievementAllUnlocked(achievementIds))
        {
            if (beforeTrigger != null)
            {
                beforeTrigger.TurnOff();
            }
        }
        else
        {
            if (afterTrigger != null)
            {
                afterTrigger.TurnOff();
            }
        }
    }
}
