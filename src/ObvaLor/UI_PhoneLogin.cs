/*
 * Phone-and-captcha login panel. It validates the phone and captcha fields and keeps the captcha
 * button in step with the phone field on every check.
 */
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 手机+验证码登录
    /// </summary>
    public class UI_PhoneLogin : UI_UserModeBase
    {
        public PhoneInputForm phoneInput;
        public CaptchaInputForm captchaInput;
        public CaptchaButtonForm captchaButton;

        private bool gettingCaptcha = false;//正在获取验证码中

        public override void Init()
        {
            phoneInput.Init();
            captchaInput.Init();
            captchaButton.Init();
        }

        public override void CheckInputToAction()
        {
            bool phoneValid = phoneInput.CheckToTips();
            bool captchaValid = captchaInput.CheckToTips();
            checkAction = phoneValid && captchaValid;

            // Refreshes the captcha button after the field checks, so the button follows the phone
            // field's current validity.
            captchaButton.CheckRelationInput();
        }

        public override bool UserUrl(System.Action<SuccessResponse> successHandle, System.Action<FailResponse> failHandle)
        {
            if (!checkAction) return false;
            //没接口
            Debug.LogError("该接口已经移除");
            return true;
        }

        private void LoginSuccess(LoginSuccessResponse response)
        {
            ShowTips($"登录成功：{Visitor.user.CurrentUserInfo.userId}");
        }
        private void LoginFail(FailResponse response)
        {
            ShowTips(response.message);
        }
    }
}
