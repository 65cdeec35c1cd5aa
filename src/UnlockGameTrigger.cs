/*
 * On turn-on, calls UnlockGame for each listed id, passing isUnlock and true. Setting isUnlock to
 * false lets the same component lock ids instead.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class UnlockGameTrigger : TriggerObject
{
    public List<string> gameIds;
    private IEnumerable GameIdList => Visitor.GameData.GameIds;
    public bool isUnlock = true;
    
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        foreach (string id in gameIds)
        {
            Visitor.GameSaveData.UnlockGame(id, isUnlock, true);
        }
    }
    
}
