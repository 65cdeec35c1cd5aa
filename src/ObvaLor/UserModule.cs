/*
 * Defines the request forms and login responses for user accounts, and the UserModule that posts
 * them to named server methods. Login and token login store the returned user info before calling
 * back. Password login also saves the token in PlayerPrefs, so a later session can log in with the
 * token alone. A failed token login logs the user out, which clears both the token and the user
 * info. Properties such as UserId read CurrentUserInfo directly, so they need a completed login.
 */
using UnityEngine;
using Newtonsoft.Json;
using System;

namespace ObvaLor
{
    #region 登录注册表单
    /// <summary>
    /// 用户名/邮箱 账号注册&登录 传参
    /// 包括用户名/邮箱 登录和注册
    /// 用户名/邮箱账号 是可以登录的，内部会判断是手机号还是账号
    /// 所以这里只定义一个类型化(type属性)的传参
    /// </summary>
    public class AccountPasswordRegisterForm : AccountPasswordForm
    {
        [JsonProperty]
        public string nickName;

        [JsonProperty]
        public string phone;

        [JsonProperty]
        public string captcha;

        /// <param name="account">账号可与玩家交互的账号，用于登陆；格式为：非纯数字，长度最大为：l5</param>
        /// <param name="password">password为可与玩家交互的登录密钥；格式为：长度5~15个字符</param>
        /// <param name="nickname">昵称，格式为：长度最大为：l5</param>
        /// <param name="phone">手机号</param>
        /// <param name="captcha">验证码</param>
        public AccountPasswordRegisterForm(string account, string password, string nickname, string phone, string captcha) : base(account, password, 0)
        {
            this.nickName = nickname;
            this.phone = phone;
            this.captcha = captcha;
        }

        /// <summary>
        /// Leaves phone and captcha unset; only the account, password and nickname are filled.
        /// </summary>
        public AccountPasswordRegisterForm(string proof, string password, string nickname) : base(proof, password, 0)
        {
            this.nickName = nickname;
        }
    }

    /// <summary>
    /// 手机号传参
    /// 发送验证码短信传参
    /// </summary>
    public class PhoneForm : BasePostForm
    {
        [JsonProperty]
        public string phone;
        public PhoneForm(string phone)
        {
            this.phone = phone;
        }
    }

    /// <summary>
    /// 手机号+验证码+新密码 注册&登录 传参
    /// 包括手机号 登录和注册
    /// 手机号账号 兼容登录&注册
    /// </summary>
    public class PhoneCaptchaRegisterForm : AccountPasswordForm
    {
        [JsonProperty]
        public string captcha;

        /// <summary>
        /// 手机号+验证码+密码 注册 传参
        /// </summary>
        /// <param name="phone">手机号</param>
        /// <param name="captcha">验证码</param>
        /// <param name="password">密码</param>
        public PhoneCaptchaRegisterForm(string phone, string captcha, string password) : base(phone, password, 1)
        {
            this.captcha = captcha;
        }
    }
    #endregion

    public class ModifyUserInfoPostForm : BasePostForm
    {
        [JsonProperty]
        public string nickName;
        public ModifyUserInfoPostForm(string nickName)
        {
            this.nickName = nickName;
        }
    }

    public class ModifyUserPostForm : BasePostForm
    {
        [JsonProperty]
        public string captcha;
        [JsonProperty]
        public string password;
        [JsonProperty]
        public string phone;
        public ModifyUserPostForm(string captcha, string password, string phone)
        {
            this.captcha = captcha;
            this.password = password;
            this.phone = phone;
        }
    }

    public class LoginSuccessResponse : SuccessResponse
    {
        /// <summary>
        /// The login reply nests the user info one level down, so it is reached as
        /// response.data.data; the token sits beside it.
        /// </summary>
        [Serializable]
        public class Data
        {
            public string token;
            [JsonProperty]
            public UserInfoData data;
        }
        public Data data;
    }

    /// <summary>
    /// Derives from BaseResponse rather than SuccessResponse.
    /// </summary>
    public class TokenLoginResponse : BaseResponse
    {
        [Serializable]
        public class Data
        {
            [JsonProperty]
            public UserInfoData data;
        }
        public Data data;
    }

    public class UserModule : BaseModule
    {
        #region 回调
        public delegate void LoginSuccessDelegate(LoginSuccessResponse response);
        /// <summary>
        /// 当登录成功时调用的回调事件
        /// </summary>
        public event LoginSuccessDelegate OnLoginSuccess;
        public delegate void LogoutSuccessDelegate();
        /// <summary>
        /// 当登出成功时调用的回调事件
        /// </summary>
        public event LogoutSuccessDelegate OnLogoutSuccess;
        #endregion

        #region 注册账号
        /// <summary>
        /// 用户名与邮箱注册
        /// </summary>
        public void Register(AccountPasswordRegisterForm data, Action<SuccessResponse> successHandle, Action<FailResponse> failHandle)
        {
            // Which Register overload is chosen by the form's type also picks the server method:
            // "register" here, "userRegister" for the phone form.
            PostData("register", data, successHandle, failHandle);
        }

        /// <summary>
        /// 手机号与验证码注册
        /// </summary>
        public void Register(PhoneCaptchaRegisterForm data, Action<SuccessResponse> successHandle, Action<FailResponse> failHandle)
        {
            PostData("userRegister", data, successHandle, failHandle);
        }

        public void SendSms(PhoneForm data, Action<SuccessResponse> successHandle, Action<FailResponse> failHandle)
        {
            PostData("sendSms", data, successHandle, failHandle);
        }
        #endregion

        #region 登录获取账号成功返回的Token，然后通过token请求账户信息
        public void LoginWithToken(string token, Action<TokenLoginResponse> successHandle, Action<FailResponse> failHandle)
        {
            TokenForm form = new TokenForm(token);
            PostData("getUserInfoByToken", form, (TokenLoginResponse r) => 
            {
                // The user info is stored before the caller's callback runs, so the callback can
                // read CurrentUserInfo.
                this.SetUserData(r.data.data);
                successHandle?.Invoke(r);
            }, (FailResponse response) => 
            {
                // Any failure, including a server-side rejection of the token, logs out before the
                // caller's fail handler runs.
                Logout();
                failHandle?.Invoke(response);
            });
        }
        public void Login(string account, string pass, Action<LoginSuccessResponse> successHandle = null, Action<FailResponse> failHandle = null)
        {
            // Builds an account form with type 0 and delegates to the form-based Login.
            Login(new AccountPasswordForm(account, pass, 0), successHandle, failHandle);
        }
        #endregion

        #region 登录
        /// <summary>
        /// 用户名与邮箱登录
        /// </summary>
        public void Login(AccountPasswordForm data, Action<LoginSuccessResponse> successHandle, Action<FailResponse> failHandle)
        {
            PostData("playerLogin", data, (LoginSuccessResponse r) =>
            {
                // Goes through LoginSuccess, which saves the token and user info before the
                // caller's callback runs.
                LoginSuccess(r, successHandle);
            }, failHandle);
        }
        #endregion

        /// <summary>
        /// 注销账号，退出登录
        /// </summary>
        public void Logout()
        {
            // Clears the user info, so UserId, NickName and the other properties below throw until
            // the next login.
            CurrentUserInfo = null;
            // Stores an empty token rather than removing the key. The getter returns "" either
            // way, which an IsNullOrEmpty check treats as logged out.
            this.Token = "";
            OnLogoutSuccess?.Invoke();
        }

        public string Token
        {
            // Read from PlayerPrefs under a fixed key, with "" when the key is absent.
            get { return PlayerPrefs.GetString("LorneRex_Token", ""); }
            // Saved to disk at once, so the token survives a restart.
            set { PlayerPrefs.SetString("LorneRex_Token", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// 完整用户数据
        /// </summary>
        public UserInfoData CurrentUserInfo { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId => CurrentUserInfo.userId;

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName => CurrentUserInfo.nickName;

        /// <summary>
        /// 账号所在平台ID
        /// </summary>
        public string PlatformId => CurrentUserInfo.platformId;

        /// <summary>
        /// 是否已经注册
        /// </summary>
        public bool IsUserRegistration => CurrentUserInfo.birthday != null;

        public string BirthDay => CurrentUserInfo.birthday;

        /// <summary>
        /// Json字符串转字典
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        private System.Collections.Generic.Dictionary<string, string> JsonToDictionary(string json)
        {
            System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
            string[] pairs = json.TrimStart('{').TrimEnd('}').Split(',');
            foreach (string pair in pairs)
            {
                string[] keyValue = pair.Split(':');
                string key = keyValue[0].Replace("\"", "").Trim();
                string value = keyValue[1].Replace("\"", "").Trim();
                dic.Add(key, value);
            }
            return dic;
        }

        private void LoginSuccess(LoginSuccessResponse response, Action<LoginSuccessResponse> successHandle)
        {
            // The caller's callback runs after the token and user info are stored. OnLoginSuccess
            // is raised last, after the log line.
            Token = response.data.token;
            SetUserData(response.data.data);
            if (successHandle != null)
            {
                successHandle(response);
            }
            Debug.Log("登录成功：");
            OnLoginSuccess?.Invoke(response);
        }

        /// <summary>
        /// 保存玩家信息
        /// </summary>
        /// <param name="userInfoData"></param>
        private void SetUserData(UserInfoData userInfoData)
        {
            this.CurrentUserInfo = userInfoData;
        }

        #region 账户数据修改
        /// <summary>
        /// 修改玩家信息
        /// </summary>
        public void ModifyUserInfo(ModifyUserInfoPostForm data, Action<SuccessResponse> successHandle, Action<FailResponse> failHandle)
        {
            // Posts to the "modifyUserInfo" method. Like the other methods, it carries the token
            // header unless the method is configured to skip it.
            PostData("modifyUserInfo", data, successHandle, failHandle);
        }

        /// <summary>
        /// 修改账户信息
        /// </summary>
        public void ModifyUser(ModifyUserPostForm data, Action<SuccessResponse> successHandle, Action<FailResponse> failHandle)
        {
            PostData("ModifyUser", data, successHandle, failHandle);
        }
        #endregion

    }
}
