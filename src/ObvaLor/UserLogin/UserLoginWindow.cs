/*
 * Login window that takes an account and password, requires the agreement toggle, and calls
 * Visitor.user.Login. Callers pass a success callback and an optional failure callback through
 * Open; OnShowIng stores them and fills the fields from AccountSystemSaveSystem. On success the
 * credentials are saved, with the password kept only if the save-password toggle is on, then the
 * window closes and the caller's callback runs. On failure the token and saved credentials are
 * cleared and an error window opens. Register hands off to UserRegisterWindow and reopens this
 * window when that one closes.
 */
using UnityEngine;
using UnityEngine.UI;
namespace  ObvaLor.UserLogin
{
    public class UserLoginWindow : ALWindow
    {
        [RuntimeInitializeOnLoadMethod]
        private static void OnLoad()
        {
            ALGUIControl.RegisterWindow(new ALGUIControl.ScreenCacheCfg { resourceName = RESOURCE_NAME, screenName = WINDOW_NAME });
        }

        public const string WINDOW_NAME = "UserLogin";

        public const string RESOURCE_NAME = "UserLoginWindow";
        public InputTextItem account;
        public InputTextItem passWord;
        public Toggle agreementBtn;
        public Toggle agreeSavedPassBtn;

        private System.Action<LoginSuccessResponse> loginSuccess;
        private System.Action<FailResponse> loginFailed;

        protected override void OnShowIng(params object[] arg)
        {
            base.OnShowIng(arg);
            // arg[0] is the success callback and is null when opened via the parameterless Open;
            // the failure callback is optional at arg[1].
            loginSuccess = (System.Action<LoginSuccessResponse>)arg[0];
            if (arg.Length > 1)
            {
                loginFailed = (System.Action<FailResponse>)arg[1];
            }
            // Runs on every show, so each reopening refreshes the fields from the saved data.
            LoadAccountAndPassWord();
        }
       
        public static void Open(bool closeCurrent = false)
        {
            UserLoginWindow.Open((System.Action<LoginSuccessResponse>)null, closeCurrent);
        }
        public static void Open(System.Action<LoginSuccessResponse> obj, bool closeCurrent = false)
        {
            ALGUIControl.OpenWindow(WINDOW_NAME, closeCurrent, obj);
        }
        /// <param name="success">登陆成功</param>
        /// <param name="failed">登陆失败</param>
        public static void Open(System.Action<LoginSuccessResponse> success, System.Action<FailResponse> failed, bool closeCurrent = false)
        {
            ALGUIControl.OpenWindow(WINDOW_NAME, closeCurrent, success, failed);
        }
        public static bool IsOpen()
        {
            return ALGUIControl.IsWindowShow(WINDOW_NAME);
        }

        void Login(string name, string pass, System.Action<LoginSuccessResponse> successHandle = null, System.Action<FailResponse> failHandle = null)
        {
            Visitor.user.Login(name, pass, successHandle, failHandle);
        }
        public void ClickConfirmBtn()
        {
            if(!agreementBtn.isOn)
            {
                InformationWindow.Open("登录失败", "请阅读并同意协议");
                return;
            }
            Login(account.GetInputValue, passWord.GetInputValue, LoginSuccess, LoginFailure);
        }
        private void LoginSuccess(LoginSuccessResponse obj)
        {
            //保存用户账号密码
            SaveAccountAndPassWord(account.GetInputValue, agreeSavedPassBtn.isOn?passWord.GetInputValue:null);
            // Closes before running the caller's callback and the tip box, so both run with this
            // window already closed.
            CloseScreen();
            if (loginSuccess != null)
            {
                loginSuccess(obj);
            }
            TipMessageBox.Open(false, obj);
        }
        public static void LoginByToken(System.Action<TokenLoginResponse> successHandle = null, System.Action<FailResponse> failHandle = null)
        {
            Visitor.user.LoginWithToken(Visitor.user.Token, successHandle, failHandle);
        }
        private void LoginFailure(FailResponse obj)
        {
            Debug.Log("登录失败");
            Debug.Log(obj.code);
            Debug.Log(obj.message);
            // Empties Visitor.user.Token, the value LoginByToken sends.
            Visitor.user.Token = "";
            if (loginFailed != null)
            {
                loginFailed(obj);
            }
            InformationWindow.Open("登录失败", obj.message);
            // Overwrites both saved credentials with null after a failure.
            SaveAccountAndPassWord(null, null);
        }
        //保存账号密码
        private void SaveAccountAndPassWord(string account,string password)
        {
            // AccountSystemSaveSystem prefixes keys again, so with the default backend this is
            // stored as "AccountSystem_AccountSystem_account".
            AccountSystemSaveSystem.SetString("AccountSystem_account", account);
            AccountSystemSaveSystem.SetString("AccountSystem_password", password);
        }
        //加载用户账号密码
        private void LoadAccountAndPassWord()
        {
            this.account.SetInpuValue= AccountSystemSaveSystem.GetString("AccountSystem_account", null);
            passWord.SetInpuValue = AccountSystemSaveSystem.GetString("AccountSystem_password", null);
            // Both toggles are derived from the loaded values: a non-null account turns on the
            // agreement, and a non-null password turns on password saving.
            agreementBtn.isOn = account.GetInputValue!=null;
            agreeSavedPassBtn.isOn = passWord.GetInputValue != null;
        }
        public void ClickRegister()
        {
            // Closes this window and opens registration. Its close handler reopens login with the
            // same stored callbacks, so the original caller is still notified after the round
            // trip.
            UserRegisterWindow.Open(() => { ALGUIControl.OpenWindow(WINDOW_NAME, true, loginSuccess, loginFailed); }, true);
        }
        public void ClickForgotPassword()
        {
            LoginConfig.ForgotPassword();
        }
        
    }
    
}
