/*
 * Holds the general anti-addiction settings: feature switches, service URLs, contact text, nested
 * pay and time-limit configs, and message templates. [Serializable] lets Unity store it as a
 * nested object in assets and in JSON, as in AntiSettingJsonData. Header only labels fields in the
 * Inspector, and Multiline gives a string a multi-line edit box. Neither changes what gets
 * serialized.
 */
using System;
using UnityEngine;

[Serializable]
public class AntiGeneralSettingData
{
    [Header("启用防沉迷")]
    public bool supportAntiAddictionSystem;

    [Header("是否显示隐私协议")]
    public bool showPrivacy;

    [Header("请求访问是否节假日接口地址")]
    public string isHolidayUrl;

    [Header("实名制接口地址")]
    public string isRealIdUrl;

    [Header("隐私协议文本获取地址")]
    public string isPrivacyUrl;

    [Header("其他游戏下载页")]
    public string isGameUrl;

    [Header("其他游戏下载页EN")]
    public string isGameEnUrl;

    [Header("联系方式")]
    public string isContactInformation;

    /// <summary>
    /// This nests the age-banded payment limits defined in AntiPaySetting.
    /// </summary>
    [Header("内购设置")]
    public AntiPaySetting paySetting;

    /// <summary>
    /// This nests the holiday- and weekday-dependent play-time rules defined in AntiTimeLimitData.
    /// </summary>
    [Header("时限设置")]
    public AntiTimeLimitData timeLimitSetting;
    [Header("隐私协议提示信息")]
    [Multiline]
    public string privacyTips;
    [Header("实名认证提示信息")]
    [Multiline]
    public string registerTips;
    /// <summary>
    /// This is a composite format string, so its placeholders must stay within the two arguments
    /// the header names, or string.Format throws.
    /// </summary>
    [Header("温馨提示文本,应用Format{0}为时间限制说明，{1}为付费限制说明/无付费内容说明")]
    [Multiline]
    public string warningText;
    [Header("游玩时间结束提示文本")]
    [Multiline]
    public string timeEndText;
    [Header("当日无数据提示文本")]
    [Multiline]
    public string noDataText;
    [Header("每天限制时间提示文本")]
    [Multiline]
    public string limitHourText;
    [Header("未成年人认证成功文本,应用Format{0}为时间限制说明")]
    [Multiline]
    public string registerSuccessText_UnderAge;
    /// <summary>
    /// The header lists only 1, 60 and 3600 as meaningful rates.
    /// </summary>
    [Header("累计时间转化率,1为显示秒数，60为显示分钟数，3600为显示小时数")]
    public int limitTimeTextRate;
    [Multiline]
    [Header("已游玩时间文本,应用Format{0}为已游玩时间")]
    public string playTimeText;
    [Multiline]
    [Header("认证成功文本")]
    public string registerSuccessText;
    [Multiline]
    [Header("时间限制说明")]
    public string timeLimitText;
    [Header("付费限制说明")]
    [Multiline]
    public string payText;
    [Multiline]
    [Header("无付费内容说明")]
    public string noPayText;
}
