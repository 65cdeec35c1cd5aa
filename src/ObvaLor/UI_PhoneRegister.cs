/*
 * Phone-and-captcha registration panel. It validates both fields, keeps the captcha button in step
 * with the phone field, and posts a phone registration whose result is shown as a tip.
 */
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 手机+验证码注册
    /// </summary>
    public class UI_PhoneRegister : UI_UserModeBase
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

            // Re-evaluated on every check, so the captcha button enables as soon as the phone
            // number becomes valid, unless a countdown is running.
            captchaButton.CheckRelationInput();
        }

        public override bool UserUrl(System.Action<SuccessResponse> successHandle, System.Action<FailResponse> failHandle)
        {
            if (!checkAction) return false;
            // Sends a fixed password string. This form type selects the "userRegister" method in
            // UserModule.
            Visitor.user.Register(new PhoneCaptchaRegisterForm(phoneInput.InputStr, captchaInput.InputStr, "11111111"),
               this.RegisterSuccess,
               this.RegisterFail);
            return true;
        }

        private void RegisterSuccess(SuccessResponse response)
        {
            ShowTips("注册成功，请返回登录");
        }
        private void RegisterFail(FailResponse response)
        {
            ShowTips($"注册失败：{response.message}");
        }
    }
}
