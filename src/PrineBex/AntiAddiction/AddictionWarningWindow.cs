using PrineBex.Scripts.Enum;
using UnityEngine;
using UnityEngine.UI;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 防沉迷提示框：时间用尽、宵禁、无数据时只能退出游戏，请求失败时重试
    /// </summary>
    public class AddictionWarningWindow : AntiWindow
    {
        public const string WINDOW_NAME = "AddictionWarningWindow";

        public Text messageText;
        public Button confirmBtn;

        public WarningType Type { get; private set; }

        /// <summary>
        /// 已有提示框显示时不打开，返回false
        /// </summary>
        public static bool Open(WarningType type)
        {
            // Only one warning shows at a time. A second request while one is open is dropped, not
            // queued, and the caller gets false.
            if (IsOpen()) return false;
            AntiGUIControl.OpenWindow(WINDOW_NAME, type);
            return true;
        }

        public static bool IsOpen()
        {
            return AntiGUIControl.IsWindowShow(WINDOW_NAME);
        }

        protected override void OnAwake()
        {
            confirmBtn.onClick.AddListener(ClickConfirmBtn);
        }

        protected override void OnShowIng(params object[] args)
        {
            // args[0] must be a WarningType; opening without it throws here.
            Type = (WarningType) args[0];
            messageText.text = GetMessage(Type);
        }

        /// <summary>
        /// 提示文本，温馨提示窗口也用(warning、underAgeWarning)
        /// </summary>
        internal static string GetMessage(WarningType type)
        {
            var setting = AntiSetting.Instance.GeneralSetting;
            switch (type)
            {
                case WarningType.warning:
                    string payText = AntiSetting.Instance.ProjectSetting.hasPayContent ? setting.payText : setting.noPayText;
                    // warningText takes {0} as the time-limit text and {1} as the pay or no-pay
                    // text, chosen by whether the project has paid content.
                    return string.Format(setting.warningText, setting.timeLimitText, payText);
                case WarningType.timeEnd:
                    return setting.timeEndText;
                case WarningType.limitTime:
                    return setting.limitHourText;
                case WarningType.underAgeWarning:
                    return string.Format(setting.registerSuccessText_UnderAge, setting.timeLimitText);
                case WarningType.noData:
                    return setting.noDataText;
                case WarningType.failAnitSettingData:
                    return "获取防沉迷设置失败，请检查网络后重试";
                case WarningType.failHolidayData:
                    return "获取节假日信息失败，请检查网络后重试";
                default:
                    // Types without their own text fall back to the pay text.
                    return setting.payText;
            }
        }

        public void ClickConfirmBtn()
        {
            switch (Type)
            {
                case WarningType.timeEnd:
                case WarningType.limitTime:
                case WarningType.noData:
                    // These states allow no further play, so confirming ends the game.
                    Application.Quit();
                    break;
                case WarningType.warning:
                    // Each retry path closes first. Open refuses while this window is listed, so a
                    // warning raised by the retry would otherwise be dropped.
                    CloseScreen();
                    AntiAddictionSystem.Instance.CheckRegister();
                    break;
                case WarningType.failAnitSettingData:
                    CloseScreen();
                    AntiAddictionSystem.Instance.InitSystem();
                    break;
                case WarningType.failHolidayData:
                    CloseScreen();
                    AntiAddictionSystem.Instance.RestartSystem();
                    break;
                default:
                    CloseScreen();
                    break;
            }
        }
    }
}
