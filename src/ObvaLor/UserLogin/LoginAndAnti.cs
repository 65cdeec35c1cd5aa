/*
 * Wraps the login window so that a successful login first passes through a birthday step and
 * starts the anti-addiction system before the caller's callback runs. The caller's callbacks are
 * kept in static fields, so each open replaces those of the previous one.
 */
using System;

namespace ObvaLor.UserLogin
{
    public class LoginAndAnti
    {
        private static Action<LoginSuccessResponse> loginSuccess;
        private static Action<FailResponse> loginFailed;
        
        //打开登录窗口
        public static void OpenLoginWindow(Action<LoginSuccessResponse> success, Action<FailResponse> failed)
        {
            loginSuccess = success;
            loginFailed = failed;
            // 打开登录窗体
            UserLoginWindow.Open(LoginSuccess, LoginFailed, true);
        }

        // 外面判断审核模式，进入登录
        public static void AuditModeOpenLoginWindow(Action<LoginSuccessResponse> success, Action<FailResponse> failed)
        {
            loginSuccess = success;
            loginFailed = failed;
            // 审核模式，显示温馨提示，不展示登录窗口
            OpenKindTipsWindow();
        }

        private static void LoginFailed(FailResponse obj)
        {
            loginFailed?.Invoke(obj);
        }

        private static void LoginSuccess(LoginSuccessResponse obj)
        {
            // Runs before the caller's success callback, so the anti-addiction system has been
            // started by the time the caller sees the login.
            ResaveBirthDayEvent(obj);
            loginSuccess?.Invoke(obj);
        }

        private static void ResaveBirthDayEvent(LoginSuccessResponse obj)
        {
            // Only a registered user with a non-empty birthday passes a value on. Every other case
            // passes null.
            if (Visitor.user.IsUserRegistration)
            {
                // 注册账号有生日信息，重新保存给sdk，让sdk自己去判断账号
                string birthday = Visitor.user.BirthDay;
                if (!string.IsNullOrEmpty(birthday))
                {
                    ResaveBirthDay(birthday);
                }
                else
                {
                    ResaveBirthDay(null);
                }
            }
            else
            {
                ResaveBirthDay(null);
            }

            // Starts anti-addiction with Visitor.user's id rather than anything taken from the
            // response.
            StartAnti(Visitor.user.UserId);
        }

        private static void ResaveBirthDay(string birthday)
        {
            
        }

        private static void StartAnti(string userId)
        {
            AntiAddictionSystem.Instance.StartSystem(userId);
        }
        
		//打开实名制相关提示窗口
        private static void OpenKindTipsWindow()
        {
            
        }
        
        
    }
}
