/*
 * Describes purchase limits. Each AntiPayRange covers an age span and carries a list of limits
 * keyed by payLimitType. GetData picks the limit for one type within a range.
 */
using System;
using UnityEngine;

/// <summary>
/// 内购设置
/// </summary>
[Serializable]
public class AntiPaySetting
{
    public AntiPayRange[] limitSettings;
}

[Serializable]
public class AntiPayRange
{
    [Header("最低年龄限制")]
    public int minAge;

    [Header("最高年龄限制")]
    public int maxAge;

    [Header("限额数据")]
    public AntiPayDatas payDatas;
}

[Serializable]
public class AntiPayDatas
{
    public AntiPayData[] datas;

    /// <summary>
    /// This is a linear scan that returns the first entry whose type matches, so later duplicates
    /// are ignored. It returns null when no entry matches, and datas must be non-null for the
    /// foreach.
    /// </summary>
    public AntiPayData GetData(int payLimitType)
    {
        foreach (var item in datas)
        {
            if (item.payLimitType == payLimitType)
            {
                return item;
            }
        }

        return null;
    }
}

[Serializable]
public class AntiPayData
{
    [Header("限制类型：0.单次;1.每日;2.每周;3.每月;4.每年;5.永久")]
    public int payLimitType;

    [Header("限额(分),如果不限额就填-1")]
    public int limitValue;
}
