using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ObvaLor;
using ObvaLor.UserLogin;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The ObvaLor account SDK and its login windows against the account service stand-in.</summary>
    public class AccountSdkTests : GameTest
    {
        readonly Servers.Server _server;
        readonly TextWriter _console = Console.Out;
        readonly StringWriter _phone = new StringWriter();

        /// <summary>
        /// Each test gets its own account server, and the SDK is pointed at it before any call.
        /// </summary>
        public AccountSdkTests()
        {
            _server = StartServer();
            ServiceConfig.Instance.Url = _server.Address;
            // The service prints each SMS code where the phone would receive it.
            Console.SetOut(_phone);
        }

        /// <summary>
        /// The console is restored first; the chat service, shared by all tests, is disconnected
        /// before its server goes away.
        /// </summary>
        public override void Dispose()
        {
            Console.SetOut(_console);
            ObvaLor.Visitor.ChatService.Disconnect();
            _server.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// 13 characters, inside the 5 to 16 the register window accepts; the Guid keeps names from
        /// clashing between runs.
        /// </summary>
        static string NewName() => "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// Always 11 digits: a hash of 123 gives 13900000123.
        /// </summary>
        static string NewPhone() => "139" + (Math.Abs(Guid.NewGuid().GetHashCode()) % 100000000).ToString("D8");

        string SmsCode(string phone)
        {
            Match code = null;
            // The phone number is all digits, so it needs no regex escaping; this polls until the
            // six-digit code appears.
            Until(() => (code = Regex.Match(_phone.ToString(), "SMS to " + phone + @": \D*(\d{6})")).Success);
            return code.Groups[1].Value;
        }

        /// <summary>Sends one request of the SDK and waits for its answer: the success response, or the failure.</summary>
        static (T ok, FailResponse fail) Call<T>(Action<Action<T>, Action<FailResponse>> request) where T : BaseResponse
        {
            T ok = null;
            FailResponse fail = null;
            // Callbacks may come later than the request, so both are captured and the wait ends on
            // whichever arrives.
            request(r => ok = r, f => fail = f);
            Until(() => ok != null || fail != null);
            return (ok, fail);
        }

        static string Register(string name, string nick = "Nick")
        {
            var (ok, fail) = Call<SuccessResponse>((s, f) => ObvaLor.Visitor.user.Register(new AccountPasswordRegisterForm(name, "password1", nick), s, f));
            // The failure message, if any, becomes the assertion text.
            Assert.True(ok != null, fail?.message);
            return name;
        }

        /// <summary>
        /// Gives null when the login fails, which some tests assert on.
        /// </summary>
        static LoginSuccessResponse LogIn(string name, string password = "password1")
            => Call<LoginSuccessResponse>((s, f) => ObvaLor.Visitor.user.Login(name, password, s, f)).ok;

        /// <summary>Starts the login system; its windows register themselves when the player starts.</summary>
        static void StartLoginSystem()
        {
            // OnLoad is a static non-public hook, so it is invoked by reflection to register each
            // window as the player start would.
            foreach (var window in new[] { typeof(UserLoginWindow), typeof(UserRegisterWindow), typeof(InformationWindow) })
                window.GetMethod("OnLoad", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            AccountLoginSystem.Instance.StartSystem("Game", true);
        }

        [Fact]
        public void ARegisteredAccountLogsInKeepingItsTokenAndUserInfo()
        {
            var login = LogIn(Register(NewName()));

            Assert.Equal(32, login.data.token.Length);
            Assert.Equal(login.data.token, ObvaLor.Visitor.user.Token);
            Assert.Equal(login.data.token, PlayerPrefs.GetString("LorneRex_Token"));
            Assert.Equal("Nick", ObvaLor.Visitor.user.NickName);
            Assert.Equal("Game", ObvaLor.Visitor.user.PlatformId);
            Assert.Equal(login.data.data.userId, ObvaLor.Visitor.user.UserId);
        }

        [Fact]
        public void TheKeptTokenLogsInAgainAndAnExpiredOneLogsOut()
        {
            string userId = LogIn(Register(NewName())).data.data.userId;
            // A new start has only the token kept in the player's prefs.
            ObvaLor.Visitor.user.CurrentUserInfo = null;

            // Only the kept token is left, so the user id and nickname must come back from the
            // server.
            var (restored, _) = Call<TokenLoginResponse>((s, f) => UserLoginWindow.LoginByToken(s, f));
            Assert.Equal(userId, ObvaLor.Visitor.user.UserId);
            Assert.Equal("Nick", ObvaLor.Visitor.user.NickName);

            // A refused token clears the kept token and the user info.
            var (_, refused) = Call<TokenLoginResponse>((s, f) => ObvaLor.Visitor.user.LoginWithToken("expired", s, f));
            Assert.Equal("token已失效，请重新登录", refused.message);
            Assert.Equal("", ObvaLor.Visitor.user.Token);
            Assert.Null(ObvaLor.Visitor.user.CurrentUserInfo);
        }

        [Fact]
        public void APhoneRegistersWithTheCodeSentToIt()
        {
            string phone = NewPhone();
            Call<SuccessResponse>((s, f) => ObvaLor.Visitor.user.SendSms(new PhoneForm(phone), s, f));
            string code = SmsCode(phone);

            // Picks a code that differs from the sent one, so this first attempt always fails.
            var (_, wrong) = Call<SuccessResponse>((s, f) => ObvaLor.Visitor.user.Register(new PhoneCaptchaRegisterForm(phone, code == "000000" ? "111111" : "000000", "password1"), s, f));
            Assert.Equal("验证码错误", wrong.message);
            var (registered, _) = Call<SuccessResponse>((s, f) => ObvaLor.Visitor.user.Register(new PhoneCaptchaRegisterForm(phone, code, "password1"), s, f));
            Assert.NotNull(registered);

            var (login, _) = Call<LoginSuccessResponse>((s, f) => ObvaLor.Visitor.user.Login(new AccountPasswordForm(phone, "password1", 1), s, f));
            Assert.Equal(login.data.data.userId, ObvaLor.Visitor.user.UserId);
        }

        [Fact]
        public void AProfileChangeIsSeenAtTheNextLogin()
        {
            string name = Register(NewName());
            LogIn(name);
            Call<SuccessResponse>((s, f) => ObvaLor.Visitor.user.ModifyUserInfo(new ModifyUserInfoPostForm("NewNick"), s, f));
            string phone = NewPhone();
            Call<SuccessResponse>((s, f) => ObvaLor.Visitor.captchaModule.SendSmsByPhone(phone, s, f));
            // SmsCode runs inside the request, after the code was sent above; the change binds the
            // phone and sets password2.
            var (changed, _) = Call<SuccessResponse>((s, f) => ObvaLor.Visitor.user.ModifyUser(new ModifyUserPostForm(SmsCode(phone), "password2", phone), s, f));
            Assert.NotNull(changed);

            // After the change the old password fails, and the phone number with the new password
            // logs in.
            Assert.Null(LogIn(name, "password1"));
            LogIn(phone, "password2");
            Assert.Equal("NewNick", ObvaLor.Visitor.user.NickName);
        }

        [Fact]
        public void AnEmptyAnswerFailsTheRequest()
        {
            // Binding port 0 asks the system for a free port, which is released at once for the
            // HttpListener to take.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            using (var empty = new HttpListener { Prefixes = { address } })
            {
                empty.Start();
                // Answers the one request with an empty body.
                empty.BeginGetContext(r => empty.EndGetContext(r).Response.Close(), null);
                ServiceConfig.Instance.Url = address;
                var (ok, fail) = Call<LoginSuccessResponse>((s, f) => ObvaLor.Visitor.user.Login("name", "password1", s, f));
                Assert.Null(ok);
                Assert.Equal("", fail.responseText);
            }
        }

        [Fact]
        public void SensitiveWordsAreFoundAndReplaced()
        {
            const string text = "文明人说话要文明，不能说去你大爷的！";
            var (check, _) = Call<CheckSensitiveResponse>((s, f) => ObvaLor.Visitor.sensitive.CheckSensitiveWords(new SensitiveWordPostForm(text), s, f));
            var (clean, _) = Call<CheckSensitiveResponse>((s, f) => ObvaLor.Visitor.sensitive.CheckSensitiveWords(new SensitiveWordPostForm("你好"), s, f));
            var (replaced, _) = Call<ReplaceSensitiveResponse>((s, f) => ObvaLor.Visitor.sensitive.ReplaceSensitiveWords(new SensitiveWordPostForm(text), s, f));

            Assert.True(check.data.isDirty);
            Assert.False(clean.data.isDirty);
            Assert.Equal("文明人说话要文明，不能说****的！", replaced.data.content);
        }

        [Fact]
        public void AnUploadedMapIsFoundBySearchAndDownloaded()
        {
            LogIn(Register(NewName()));
            var maps = new MapModule_Example();
            string mapName = "地图" + Guid.NewGuid().ToString("N");
            var (uploaded, _) = Call<SuccessResponse>((s, f) => maps.UploadMapFile(Encoding.UTF8.GetBytes("map-data-123"), new MapPostForm(mapName), s, f));
            Assert.NotNull(uploaded);

            // The first 10 characters are the fixed prefix plus part of the Guid, enough to match
            // only this map.
            var (found, _) = Call<MapSearchSuccessResponse>((s, f) => maps.SearchMap(new MapSearchForm { mapName = mapName.Substring(0, 10) }, s, f));
            var map = Assert.Single(found.data);
            Assert.Equal(mapName, map.mapName);
            var (file, _) = Call<SuccessResponse>((s, f) => maps.DownLoadMapFile(map.mapPath, DownLoadRequest.DownLoadType.ByteArray, s, f));
            Assert.Equal("map-data-123", Encoding.UTF8.GetString(file.responseBytes));

            var (_, missing) = Call<SuccessResponse>((s, f) => maps.DownLoadMapFile("nothing.bytes", DownLoadRequest.DownLoadType.ByteArray, s, f));
            Assert.Equal("文件不存在", missing.message);
        }

        [Fact]
        public void ChatConnectsByTokenAndDeliversMessages()
        {
            var chat = ObvaLor.Visitor.ChatService;
            ChatMessageResponse error = null;
            string received = null;
            int disconnects = 0;
            chat.OnMessageErrorEvent += r => error = r;
            // Only the last message of each batch is kept.
            chat.OnMessageEvent += r => received = r.data[r.data.Length - 1].sender + ":" + r.data[r.data.Length - 1].content;
            chat.OnDisConnectEvent += () => disconnects++;
            chat.Token = "expired";
            chat.Connect();
            // An expired token fails with an error message and one disconnect; the valid session's
            // Disconnect below makes it two.
            Until(() => error != null && disconnects == 1);
            Assert.Equal("token已失效，请重新登录", error.message);

            LogIn(Register(NewName(), "Talker"));
            chat.Token = ObvaLor.Visitor.user.Token;
            chat.Connect();
            Until(() => chat.IsConnect);
            string message = "hello " + Guid.NewGuid().ToString("N");
            chat.SendMessage(message);
            Until(() => received == "Talker:" + message);

            chat.Disconnect();
            Assert.False(chat.IsConnect);
            Assert.Equal(2, disconnects);
        }

        /// <summary>The login window as the login system opens it.</summary>
        static UserLoginWindow OpenLoginWindow()
        {
            StartLoginSystem();
            AccountLoginSystem.OpenLoginWindow();
            return Window<UserLoginWindow>();
        }

        [Fact]
        public void TheLoginWindowsButtonsLogInAndOpenTheForgottenPasswordPage()
        {
            string name = Register(NewName());
            var login = OpenLoginWindow();
            var dark = Window<ALDarkModal>();
            // The dark backdrop sits directly under the login window in sibling order.
            Assert.Equal(login.transform.GetSiblingIndex() - 1, dark.transform.GetSiblingIndex());

            Press(login, "ForgotPasswordBtn");
            // OpenURL writes to the redirected console, so the page address is read there.
            Assert.Contains("Application.OpenURL: " + _server.Address, _phone.ToString());
            login.account.inputField.text = name;
            login.passWord.inputField.text = "password1";
            Press(login, "ConfirmBtn");
            Until(() => !UserLoginWindow.IsOpen());
            Assert.Equal(32, ObvaLor.Visitor.user.Token.Length);
            Assert.False(dark.gameObject.activeSelf);
            // One more frame passes before the welcome tip is read.
            Engine.Step();
            Assert.Equal("欢迎回来：Nick", Window<TipMessageBox>().tipText.text);

            AccountLoginSystem.OpenLoginWindow();
            // Reopening fills in the account that last logged in.
            Assert.Equal(name, Window<UserLoginWindow>().account.GetInputValue);
        }

        [Fact]
        public void TheRegisterWindowsButtonsSendTheSmsCodeRegisterAndGoBackToLogin()
        {
            Press(OpenLoginWindow(), "RegisterBtn");
            Engine.Step();
            Assert.True(UserRegisterWindow.IsOpen());
            Assert.False(UserLoginWindow.IsOpen());
            var register = Window<UserRegisterWindow>();
            Click(register.agreementBtn);
            var field = register.account.inputField;
            field.text = "a b";
            // Validation runs on the end-edit event, so the test fires it itself after setting the
            // text.
            field.onEndEdit.Invoke(field.text);
            Assert.Equal("帐号格式错误：仅限英文字母、数字、下划线。长度5~16位", register.account.errorMessage.text);
            Press(register, "ConfirmBtn");
            // Confirming with the invalid account repeats the error in the information window.
            Assert.Equal("帐号格式错误：仅限英文字母、数字、下划线。长度5~16位", Window<InformationWindow>()._messageInfo.text);

            string name = NewName().Substring(0, 10), phone = NewPhone();
            field.text = name;
            field.onEndEdit.Invoke(field.text);
            Assert.Equal("", register.account.errorMessage.text);
            register.passWord.inputField.text = "password22";
            register.phoneNumber.inputField.text = phone;
            Press(register, "SendSmsBtn");
            register.verificationCode.inputField.text = SmsCode(phone);
            // The send button is disabled once a code has been sent.
            Assert.False(register.sendSmsBtn.interactable);
            Press(register, "ConfirmBtn");
            Until(() => UserLoginWindow.IsOpen());
            Assert.False(UserRegisterWindow.IsOpen());
            Assert.NotNull(LogIn(name, "password22"));

            Engine.Step();
            Press(Window<UserLoginWindow>(), "RegisterBtn");
            Engine.Step();
            Press(Window<UserRegisterWindow>(), "BackBtn");
            Assert.True(UserLoginWindow.IsOpen());
            Assert.False(UserRegisterWindow.IsOpen());
        }

        [Fact]
        public void TheInformationWindowShowsARefusalAndClosesWithItsButton()
        {
            string name = Register(NewName());
            var login = OpenLoginWindow();
            login.account.inputField.text = name;
            login.passWord.inputField.text = "wrongpass1";
            Press(login, "ConfirmBtn");
            Until(() => InformationWindow.IsOpen());
            var information = Window<InformationWindow>();
            Assert.Equal("账号或密码错误", information._messageInfo.text);
            // A refused login leaves no token kept.
            Assert.Equal("", ObvaLor.Visitor.user.Token);

            Press(information, "ConfirmBtn");
            Assert.False(InformationWindow.IsOpen());
            Assert.True(UserLoginWindow.IsOpen());
        }
    }
}
