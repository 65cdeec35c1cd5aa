/*
 * Registration page that hides itself and shows the login page when asked; its result handlers do
 * nothing.
 */
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 注册页面
    /// </summary>
    public class UI_RegisterBack : UI_UserBackBase
    {
        public UI_LoginBack loginBack;

        public void ReturnToLoginBack()
        {
            loginBack.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }

        public override void UrlFail(FailResponse form)
        {
            
        }

        public override void UrlSuccess(SuccessResponse form)
        {
            
        }
    }
}
