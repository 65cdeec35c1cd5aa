/*
 * Account registration panel with password confirmation. It validates the three fields and posts
 * an account registration; the result is shown as a tip.
 */
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 账号密码注册
    /// </summary>
    public class UI_AccountRegister : UI_UserModeBase
    {
        public AccountInputForm accountInput;
        public PasswordInputForm passwordInput;
        public ConfirmPasswordInputForm confirmPasswordInput;

        public override void Init()
        {
            accountInput.Init();
            passwordInput.Init();
        }

        public override void CheckInputToAction()
        {
            // Each check runs on its own line so all three tips refresh every time.
            bool accountValid = accountInput.CheckToTips();
            bool passwordValid = passwordInput.CheckToTips();
            bool confirmPasswordValid = confirmPasswordInput.CheckToTips();
            checkAction = accountValid && passwordValid && confirmPasswordValid;
        }


        public override bool UserUrl(System.Action<SuccessResponse> successHandle, System.Action<FailResponse> failHandle)
        {
            if (!checkAction) return false;
            // The three-argument form leaves phone and captcha unset and sends a fixed nickname.
            // This overload of Register posts to the "register" method.
            Visitor.user.Register(new AccountPasswordRegisterForm(accountInput.InputStr, passwordInput.InputStr, "测试"),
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
