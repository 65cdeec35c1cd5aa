using System;
using PrineBex.Scripts.Enum;
using UnityEngine.UI;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 温馨提示窗口，确认后继续
    /// </summary>
    public class AddictionKindTipsWindow : AntiWindow
    {
        public const string WINDOW_NAME = "AddictionKindTipsWindow";

        public Text messageText;
        public Button confirmBtn;

        private Action _onConfirm;

        public static void Open(KindTipsType type, Action onConfirm)
        {
            AntiGUIControl.OpenWindow(WINDOW_NAME, type, onConfirm);
        }

        protected override void OnAwake()
        {
            confirmBtn.onClick.AddListener(ClickConfirmBtn);
        }

        protected override void OnShowIng(params object[] args)
        {
            var setting = AntiSetting.Instance.GeneralSetting;
            _onConfirm = (Action) args[1];
            if ((KindTipsType) args[0] == KindTipsType.underAgeWarning)
            {
                messageText.text = string.Format(setting.registerSuccessText_UnderAge, setting.timeLimitText);
            }
            else
            {
                string payText = AntiSetting.Instance.ProjectSetting.hasPayContent ? setting.payText : setting.noPayText;
                messageText.text = string.Format(setting.warningText, setting.timeLimitText, payText);
            }
        }

        public void ClickConfirmBtn()
        {
            CloseScreen();
            _onConfirm?.Invoke();
        }
    }
}
