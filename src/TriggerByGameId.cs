/*
 * Forwards turn-on and turn-off to afterTrigger when GameIsAllUnlock reports every listed game id
 * unlocked, and to beforeTrigger otherwise. A null target is skipped. The check is repeated at
 * turn-off, so an unlock in between sends turn-off to a different trigger than turn-on.
 */
using System.Collections;
using System.Collections.Generic;

public class TriggerByGameId : TriggerObject
{
    public List<string> gameIds;
    public TriggerObject beforeTrigger;
    public TriggerObject afterTrigger;
    private IEnumerable GameIdList => Visitor.GameData.GameIds;
    
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        if (!Visitor.GameSaveData.GameIsAllUnlock(gameIds))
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
        if (!Visitor.GameSaveData.GameIsAllUnlock(gameIds))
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
