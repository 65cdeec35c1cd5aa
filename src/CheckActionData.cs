/*
 * Runs callbacks queued under one key, one at a time or immediately, and each callback gets an end
 * handle that removes it from the running list and starts the next queued one.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 检测实体的行为
/// </summary>
public class CheckActionEnd
{
    public Action action;
    public bool isBreak;
    /// <summary>
    /// Calls the end action, which removes the entry and may start the next one, and then clears
    /// isBreak.
    /// </summary>
    public Action GetActionBreak() => () =>
    {
        action();
        isBreak = false;
    };
    public Action GetActionContinute() => () => action();

    public CheckActionEnd(Action action)
    {
        this.action = action;
        this.isBreak = true;
    }
}
/// <summary>
/// 检测行为实体
/// </summary>
public class CheckActionData
{
    public List<Action<CheckActionEnd>> checkActions = new List<Action<CheckActionEnd>>();
    public List<Action<CheckActionEnd>> runingActions = new List<Action<CheckActionEnd>>();
    
    /// <summary>
    /// An idle add only starts when nothing is running, so otherwise it waits in checkActions; a
    /// non-idle add runs at once alongside whatever is running.
    /// </summary>
    public void CheckAdd(Action<CheckActionEnd> action, bool isIdle)
    {
        checkActions.Add(action);
        if (isIdle)
            CheckRun();
        else
            AddRuning(action);
    }

    void CheckRun()
    {
        if (runingActions.Count <= 0 && checkActions.Count > 0)
        {
            var checkAction = checkActions[0];
            AddRuning(checkAction);
        }
    }

    void AddRuning(Action<CheckActionEnd> checkAction)
    {
        checkActions.Remove(checkAction);
        runingActions.Add(checkAction);
        // If the callback calls its end action synchronously, the next queued entry starts inside
        // this call, one nesting level per entry.
        checkAction?.Invoke(new CheckActionEnd(() => { runingActions.Remove(checkAction);CheckRun(); }));
    }
}
