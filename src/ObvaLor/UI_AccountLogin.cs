/*
 * Account-and-password login panel. Its owning page re-checks both fields every frame, and the
 * submit step sends a login only if that check passed. It can also log in with the token saved
 * from an earlier session.
 */
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 账号密码登录
    /// </summary>
    public class UI_AccountLogin : UI_UserModeBase
    {
        public AccountLoginInputForm accountInput;
        public PasswordInputForm passwordInput;

        public override void Init()
        {
            accountInput.Init();
            passwordInput.Init();
        }

        public override void CheckInputToAction()
        {
            // Both checks run separately rather than in one && expression, so each field's tip is
            // refreshed even when the first field is already invalid.
            bool accountValid = accountInput.CheckToTips();
            bool passwordValid = passwordInput.CheckToTips();
            checkAction = accountValid && passwordValid;
        }

        public override bool UserUrl(System.Action<SuccessResponse> successHandle, System.Action<FailResponse> failHandle)
        {
            // Relies on checkAction from the most recent CheckInputToAction call, which the owning
            // page makes each frame.
            if (!checkAction) return false;
            Visitor.user.Login(new AccountPasswordForm(accountInput.InputStr, passwordInput.InputStr, 0),
                    this.LoginSuccess,
                    this.LoginFail);
            return true;
        }

        public void AutoLogin()
        {
            if (string.IsNullOrEmpty(Visitor.user.Token))
            {
                ShowTips($"Token不存在，请重新登录");
                return;
            }

            // On failure, LoginWithToken logs out first, which clears the saved token, before
            // LoginFail shows the message.
            Visitor.user.LoginWithToken(Visitor.user.Token, this.TokenLoginSuccess, this.LoginFail);
        }

        private void TokenLoginSuccess(TokenLoginResponse response)
        {
            // UserModule stores the user info before invoking this callback, so CurrentUserInfo is
            // set here.
            ShowTips($"登录成功：{Visitor.user.CurrentUserInfo.userId}");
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
