/*
 * Login page that hides itself and shows the registration page when asked; its result handlers do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor
{
    /// <summary>
    /// 登录页面
    /// </summary>
    public class UI_LoginBack : UI_UserBackBase
    {
        public UI_RegisterBack registerBack;
        public Button button_ToRegister;

        public void ToRegisterBack()
        {
            // The target page is activated before this one is hidden.
            registerBack.gameObject.SetActive(true);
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
