/*
 * Holds a single, lazily created table of red-point flags keyed by path strings.
 * OnRedPointStateChanged is raised with the path whenever a flag is set. Queries treat a path as
 * also covering every key that starts with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RedPointModule
{
    private static RedPointModule instance;
    public static RedPointModule Instance
    {
        get
        {
            return instance ?? (instance = new RedPointModule());
        }
    }

    Dictionary<string, bool> redPointDatas = new Dictionary<string, bool>();

    public event Action<string> OnRedPointStateChanged;

    /// <summary>
    /// 设置节点激活状态
    /// </summary>
    public void SetRedPointActive(string redPointPath, bool isShow)
    {
        redPointDatas.SetValue(redPointPath, isShow);
        OnRedPointStateChanged?.Invoke(redPointPath);
    }

    /// <summary>
    /// 获取节点激活状态
    /// </summary>
    public bool GetRedPointActive(string redPointPath)
    {
        // A true value on the exact key wins. Otherwise, any true flag on a key with this prefix
        // makes the result true: with only "main/mail" set to true, querying "main" returns true.
        bool isShow = false;
        if (redPointDatas.ContainsKey(redPointPath))
        {
            isShow = redPointDatas[redPointPath];
        }
        if (!isShow)
        {
            foreach (var item in redPointDatas)
            {
                if (item.Key.StartsWith(redPointPath))
                {
                    isShow = item.Value;
                    if (isShow)
                    {
                        break;
                    }
                }
            }
        }
        return isShow;
    }

    public Dictionary<string, bool> GetRedPointDatas()
    {
        // Returns the live dictionary, so edits made through it skip the change event.
        return redPointDatas;
    }

    public bool HasRedPoint(string redPointPath)
    {
        // Checks presence, not value: a key set to false still counts.
        if (redPointDatas.ContainsKey(redPointPath))
        {
            return true;
        }

        foreach (var item in redPointDatas)
        {
            if (item.Key.StartsWith(redPointPath))
            {
                return true;
            }
        }

        return false;
    }
}
