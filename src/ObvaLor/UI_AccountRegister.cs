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
            bool r_1 = accountInput.CheckToTips();
            bool r_2 = passwordInput.CheckToTips();
            bool r_3 = confirmPasswordInput.CheckToTips();
            checkAction = r_1 && r_2 && r_3;
        }


        public override bool UserUrl(System.Action<SuccessResponse> successHandle, System.Action<FailResponse> failHandle)
        {
            if (!checkAction) return false;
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
