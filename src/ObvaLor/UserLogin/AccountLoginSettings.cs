/*
 * Holds the login system's project settings as a ScriptableObject loaded lazily from a Resources
 * asset named AccountLoginSettings. It also offers editor context-menu shortcuts that start the
 * system or open the register and login windows.
 */
using UnityEngine;

namespace ObvaLor.UserLogin
{
    [CreateAssetMenu(fileName = "AccountLoginSettings", menuName = "SOLRIVAN/AccountLogin Setting")]
    public class AccountLoginSettings : ScriptableObject
    {

        [Header("实名制对应项目名")]
        public string projectName = "";
        

        [Tooltip("开启登录系统系统")]
        public static bool supportAccountLoginSystem = true;
        
        [Header("文本字体文件")]
        public Font textFont;

        [Header("文本字体文件")]
        public TMPro.TMP_FontAsset fontAssetUI;

        private static AccountLoginSettings instance;
        public static AccountLoginSettings Instance
        {
            get
            {
                // Loads only while the cached reference is null, so a missing asset is retried and
                // logged on every access and callers receive null.
                if (instance == null)
                {
                    instance = Resources.Load<AccountLoginSettings>("AccountLoginSettings");
                }

                #region 异常处理，由于sdk无法控制项目配置，有施工方完成，此处进行异常处理
                if (instance == null)
                {
                    Debug.LogError("项目未设置AccountLoginSettings");
                }
                #endregion

                return instance;
            }

        }

        [ContextMenu("启动登录系统")]
        void StartLoginSystem()
        {
            // Passes the project name from the loaded asset, not from this instance, which matters
            // if several such assets exist.
            AccountLoginSystem.Instance.StartSystem(Instance.projectName, true, false);
        }
        [ContextMenu("注册窗口")]
        void Register()
        {
            ALGUIControl.OpenWindow("UserRegister");
        }
        [ContextMenu("登录窗口")]
        void Login()
        {
            ALGUIControl.OpenWindow("UserLogin");
        }

    }

}
