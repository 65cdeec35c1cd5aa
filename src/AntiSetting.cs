using PrineBex.Scripts.Enum;
using UnityEngine;

/// <summary>
/// 防沉迷配置：Resources/AntiSetting 资源，加载到服务器设置后以服务器设置为准
/// </summary>
[CreateAssetMenu(fileName = "AntiSetting", menuName = "PrineBex/Anti Setting")]
public class AntiSetting : ScriptableObject
{
    [Header("项目名称(需要先在公司后台注册)")]
    public string projectName = "";

    [Header("防沉迷设置接口地址")]
    public string isAntiDataUrl = "";

    [Header("离线模式(不请求服务器设置)")]
    public bool offlineMode;

    [Header("文本字体文件")]
    public Font textFont;

    [Header("文本字体文件")]
    public TMPro.TMP_FontAsset fontAssetUI;

    [Header("本地项目设置")]
    public AntiProjectSettingData projectSettingData;

    [Header("本地通用设置")]
    public AntiGeneralSettingData generalSettingData;

    private static AntiSetting instance;

    public static AntiSetting Instance
    {
        get
        {
            if (instance == null)
            {
                // The load is retried on every access while the asset is missing, and the error is
                // logged each time.
                instance = Resources.Load<AntiSetting>("AntiSetting");
            }

            if (instance == null)
            {
                Debug.LogError("项目未设置AntiSetting");
            }

            return instance;
        }
    }

    /// <summary>
    /// 项目设置，服务器下发的优先
    /// </summary>
    public AntiProjectSettingData ProjectSetting
    {
        get
        {
            var data = AntiAddictionSystem.Instance.settingData;
            // This is read again on every access, so server settings apply as soon as they arrive.
            // If the server data or its project part is null, the local asset values are used.
            return data?.projectSettingData ?? projectSettingData;
        }
    }

    /// <summary>
    /// 通用设置，服务器下发的优先
    /// </summary>
    public AntiGeneralSettingData GeneralSetting
    {
        get
        {
            var data = AntiAddictionSystem.Instance.settingData;
            return data?.generalSettingData ?? generalSettingData;
        }
    }

    /// <summary>
    /// Read from the local asset only; server settings never change it.
    /// </summary>
    public bool IsOfflineMode => offlineMode;
    /// <summary>
    /// These go through ProjectSetting and GeneralSetting, so they return server values once those
    /// have loaded.
    /// </summary>
    public bool IsShowPrivacyBtn => ProjectSetting.showPrivacyBtn;
    public bool IsApplyAuditMode => ProjectSetting.applyAuditMode;
    public AgeTipType aboveAge => ProjectSetting.aboveAge;

    public bool showPrivacy => GeneralSetting.showPrivacy;
    public string isHolidayUrl => GeneralSetting.isHolidayUrl;
    public string isGameUrl => GeneralSetting.isGameUrl;
    public string isContactInformation => GeneralSetting.isContactInformation;
    public string registerSuccessText => GeneralSetting.registerSuccessText;
    public AntiTimeLimitData timeLimitSetting => GeneralSetting.timeLimitSetting;

    /// <summary>
    /// 消费分类转换为服务器的限制类型：0.单次;1.每日;2.每周;3.每月;4.每年;5.永久
    /// </summary>
    public static int GetPayLimitType(PayLimitType type)
    {
        switch (type)
        {
            case PayLimitType.Once: return 0;
            case PayLimitType.Day: return 1;
            case PayLimitType.Week: return 2;
            case PayLimitType.Month: return 3;
            case PayLimitType.Year: return 4;
            case PayLimitType.Permanent: return 5;
            // An unmapped type gives -1, which matches none of the server limit types.
            default: return -1;
        }
    }
}
