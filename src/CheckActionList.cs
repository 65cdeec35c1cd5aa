/*
 * Keeps one static action queue per string key, creating the queue the first time a key is used.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 检测行为列表
/// </summary>
public class CheckActionList
{
    public static Dictionary<string, CheckActionData> actionList = new Dictionary<string, CheckActionData>();

    /// <summary>
    /// Adding under an existing key joins that key's queue, so actions for the same key wait on
    /// each other by default.
    /// </summary>
    public static void AddAction(string showitem, Action<CheckActionEnd> action,bool isIdle = true)
    {
        if (!actionList.ContainsKey(showitem))
        {
            actionList.Add(showitem,new CheckActionData());
        }

        actionList[showitem].CheckAdd(action, isIdle);
    }
}
