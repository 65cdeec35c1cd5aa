using UnityEngine;

namespace ObvaLor.UserLogin
{
    /// <summary>
    /// 登录系统的外部页面
    /// </summary>
    public static class LoginConfig
    {
        /// <summary>
        /// 打开账号服务的找回密码页面
        /// </summary>
        public static void ForgotPassword()
        {
            string domain = RequestManager.CombineUrlAndProjectName(ServiceConfig.Instance.Url);
            // Opens the page at the service address, then the project name, then forgotPassword.
            Application.OpenURL(RequestManager.CombineUrl(domain, "forgotPassword"));
        }
    }
}
