/*
 * Nested serializable config for play-time limits. Each SingleTimeLimitData lists the holiday
 * modes it applies to and chooses a daily or a weekly config through limitCondition. The daily
 * config holds one AntiTimeLimitSetting. The weekly one maps sets of weekdays to a setting each. A
 * setting can cap accumulated play time, restrict play to a window given in hours, minutes and
 * seconds, or both.
 */
using System;

using UnityEngine;

[Serializable]
public class AntiTimeLimitData
{
    [Header("单项时限数据")] public SingleTimeLimitData[] settings;
}

[Serializable]
public class SingleTimeLimitData
{
    [Header("节假日类型：0 非节假日, 1 节假日")]
    public int[] limitMode;

    /// <summary>
    /// This picks which of dayLimitData or weekLimitData applies, although both are serialized
    /// either way.
    /// </summary>
    [Header("应用配置项：0 day ,1 week")]
    public int limitCondition;
    [Header("日期配置项")]
    public AntiTimeLimitData_DayData dayLimitData;
    [Header("周配置表")]
    public AntiTimeLimitData_WeekDatas weekLimitData;
}

[Serializable]
public class AntiTimeLimitData_DayData
{
    [Header("时限配置")]
    public AntiTimeLimitSetting setting;
}

[Serializable]
public class AntiTimeLimitData_WeekDatas
{
    [Header("周配置项")]
    public AntiTimeLimitData_WeekData[] weekDataList;
}

[Serializable]
public class AntiTimeLimitData_WeekData
{
    [Header("应用周日期")]
    public int[] week;
    [Header("时限配置")]
    public AntiTimeLimitSetting setting;
}

[Serializable]
public class AntiTimeLimitSetting
{
    [Header("启用限制累计时间")]
    public bool isLimitAccumulative;
    [Header("累计时长")]
    public int limitAccumulativeValue;

    [Header("启用限制时间段")]
    public bool isLimitTimePeriod;
    [Header("起始时间")]
    public AntiDate_HMS startTime;
    [Header("结束时间")]
    public AntiDate_HMS endTime;
}

[Serializable]
public class AntiDate_HMS
{
    [Header("时")]
    public int hour;
    [Header("分")]
    public int minute;
    [Header("秒")]
    public int second;
}
