/*
 * When the base unlock check fires, marks each listed game id as unlocked in save data, in list
 * order.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class UnlockByGameIds : BaseUnlockCheck
{
    public List<string> unlockGameIds;
    private IEnumerable GameIdList => Visitor.GameData.GameIds;
    
    protected override void Unlock()
    {
        base.Unlock();
        foreach (string id in unlockGameIds)
        {
            Visitor.GameSaveData.UnlockGame(id);
        }
    }
}
