/*
 * Unlocks the listed game ids in save data once the player holds propId. The check runs at Start
 * and on every re-enable after Start. It also runs when the matching prop is added, and when one
 * of its own ids is unlocked elsewhere. Event listeners are added on enable and removed on
 * disable, so the component reacts only while enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;

/// <summary>
/// 获取到指定道具时解锁指定内容
/// </summary>
public class UnlockGameIfHadProp : BaseObject
{
    public string propId;
    public List<string> unlockGameIds;
    private IEnumerable GameIdList => Visitor.GameData.GameIds;
    private IEnumerable PropList => ConfigUtil.GetConfigDropdownItems(CSVConfig<PropVO, PropCfg>.Instance);

    protected override void OnStart()
    {
        base.OnStart();
        CheckCondition();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Visitor.GameEvent.AddListener<string>("Event_UnlockGame", OnUnlockGame);
        Visitor.GameEvent.AddListener<string, bool>("Event_PropChanged", OnPropChanged);
        // Unity calls OnEnable before OnStart on the first enable, so this guard leaves the first
        // check to OnStart and avoids running it twice.
        if (isStarted)
        {
            CheckCondition();
        }
    }
    
    private void OnUnlockGame(string gameId)
    {
        if (unlockGameIds.Contains(gameId))
        {
            // Only ids from this component's own list cause a recheck.
            CheckCondition();
        }
    }

    private void OnPropChanged(string propId,bool isAdd)
    {
        // Removing the prop (isAdd false) or changing another prop does not trigger a check.
        if(this.propId.Equals(propId)&&isAdd) CheckCondition();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Visitor.GameEvent.RemoveListener<string>("Event_UnlockGame", OnUnlockGame);
        Visitor.GameEvent.RemoveListener<string, bool>("Event_PropChanged", OnPropChanged);
    }

    private void CheckCondition()
    {
        if(Visitor.GameSaveData.HadProp(propId)) Unlock();
    }

    private void Unlock()
    {
        foreach (string id in unlockGameIds)
        {
            Visitor.GameSaveData.UnlockGame(id);
        }
    }
}
