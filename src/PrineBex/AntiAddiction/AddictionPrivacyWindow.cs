using UnityEngine;
using UnityEngine.UI;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 隐私协议窗口：同意后记录，不同意退出游戏
    /// </summary>
    public class AddictionPrivacyWindow : AntiWindow
    {
        public const string WINDOW_NAME = "AddictionPrivacyWindow";

        public Text tipsText;
        public Button privacyBtn;
        public Button agreeBtn;
        public Button disagreeBtn;

        public static void Open()
        {
            AntiGUIControl.OpenWindow(WINDOW_NAME);
        }

        protected override void OnAwake()
        {
            privacyBtn.onClick.AddListener(ClickPrivacyBtn);
            agreeBtn.onClick.AddListener(ClickAgreeBtn);
            disagreeBtn.onClick.AddListener(ClickDisagreeBtn);
        }

        protected override void OnShowIng(params object[] args)
        {
            tipsText.text = AntiSetting.Instance.GeneralSetting.privacyTips;
        }

        public void ClickPrivacyBtn()
        {
            // Opens the configured privacy page outside the game; the window stays open so the
            // player can still agree or refuse.
            Application.OpenURL(AntiSetting.Instance.GeneralSetting.isPrivacyUrl);
        }

        public void ClickAgreeBtn()
        {
            // Saved at once so the choice survives even if the game quits before any other save.
            AntiSaveDB.HasAgreePrivacy = true;
            AntiSaveDB.SaveNow();
            CloseScreen();
        }

        public void ClickDisagreeBtn()
        {
            // Application.Quit is ignored in the Editor, so there the window just stays open.
            Application.Quit();
        }
    }
}
