/*
 * Window that shows a title and a message. It is registered with ALGUIControl at startup, opened
 * by name through the static Open and closed by its confirm button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor.UserLogin
{
    public class InformationWindow : ALWindow
    {
        /// <summary>
        /// Unity runs this automatically at game start, mapping the window name to its resource so
        /// OpenWindow can find it.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void OnLoad()
        {
            ALGUIControl.RegisterWindow(new ALGUIControl.ScreenCacheCfg { resourceName = RESOURCE_NAME, screenName = WINDOW_NAME });
        }

        public const string WINDOW_NAME = "Information";
        public const string RESOURCE_NAME = "InformationWindow";
        public static void Open(string titleInfo, string errorInfo)
        {
            // Passes false as the close-current flag so the current window stays open; title and
            // message reach OnShowIng as arg[0] and arg[1].
            ALGUIControl.OpenWindow(WINDOW_NAME, false, titleInfo,errorInfo);
        }
        public Text _messageInfo;
        public Text _titleInfo;
        protected override void OnShowIng(params object[] arg)
        {
            base.OnShowIng(arg);
            if (arg != null && arg.Length > 0)
            {
                _titleInfo.text = arg[0].ToString();
                _messageInfo.text = arg[1].ToString();
            }
        }
        public static bool IsOpen()
        {
            return ALGUIControl.IsWindowShow(WINDOW_NAME);
        }
        public void ClickConfirmBtn()
        {
            this.CloseScreen();
        }
        

    }
}
