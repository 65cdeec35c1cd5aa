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
            // OnShowIng reads these arguments by position: the type at index 0, the callback at
            // index 1.
            AntiGUIControl.OpenWindow(WINDOW_NAME, type, onConfirm);
        }

        protected override void OnAwake()
        {
            confirmBtn.onClick.AddListener(ClickConfirmBtn);
        }

        protected override void OnShowIng(params object[] args)
        {
            // The callback may be null; confirming then only closes the window.
            _onConfirm = (Action) args[1];
            // Only underAgeWarning maps to the under-age message; every other kind shows the
            // general warning.
            messageText.text = AddictionWarningWindow.GetMessage((KindTipsType) args[0] == KindTipsType.underAgeWarning ? WarningType.underAgeWarning : WarningType.warning);
        }

        public void ClickConfirmBtn()
        {
            CloseScreen();
            _onConfirm?.Invoke();
        }
    }
}
