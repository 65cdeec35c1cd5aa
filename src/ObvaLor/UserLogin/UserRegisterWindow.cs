/*
 * Registration window that collects account, password, phone and SMS code, validates them with
 * ServiceFormatConfig and submits through Visitor.user.Register. Each field's onCheckFormat event
 * is wired in OnStart to write an error message and unwired in OnDestroy. Sending an SMS code
 * starts a coroutine that disables the send button and counts down to _endTIme. Because _endTIme
 * is kept on the instance, reopening the window resumes any countdown that is still running. The
 * close handler passed to Open is stored in OnShowIng and invoked from OnClosed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor.UserLogin
{
    public class UserRegisterWindow : ALWindow
    {
        private RegistrationSuccessHandler onRegistrationSuccess;

        private RegistrationFailureHandler onRegistrationFailure;

        private RegistrationCloseHandler onRegistrationClose;

        public delegate void RegistrationSuccessHandler(SuccessResponse obj);
        public delegate void RegistrationFailureHandler(FailResponse obj);
        public delegate void RegistrationCloseHandler();
        [RuntimeInitializeOnLoadMethod]
        private static void OnLoad()
        {
            ALGUIControl.RegisterWindow(new ALGUIControl.ScreenCacheCfg { resourceName = RESOURCE_NAME, screenName = WINDOW_NAME });
        }

        public const string WINDOW_NAME = "UserRegister";

        public const string RESOURCE_NAME = "UserRegisterWindow";
        readonly string accountFormatErrorMsg = "帐号格式错误：仅限英文字母、数字、下划线。长度5~16位";
        readonly string passWordFormatErrorMsg = "密码格式错误：仅限英文字母、数字、下划线。长度8~16位";
        readonly string phoneFormatErrorMsg = "手机号格式错误";
        readonly string verificationCodeErrorMsg = "验证码不能为空";
        readonly string agreementErrorMsg = "请阅读并同意协议";
        readonly string dialogTitle = "错误";
        public InputTextItem account, passWord, phoneNumber, verificationCode;
        public Button sendSmsBtn;
        public Text sendSmsBtnText;
        bool smsIsBusy = false;
        bool SmsIsBusy { get { return smsIsBusy; } }
        /// <summary>
        /// Countdown length in seconds between SMS requests, added to DateTime.Now when a code is
        /// sent.
        /// </summary>
        [Tooltip("倒计时")]
        public float secound = 60;
        public Toggle agreementBtn;
        protected override void OnStart()
        {
            base.OnStart();
            // Each input raises onCheckFormat, whose handler sets that field's error text when the
            // value fails its format check.
            account.onCheckFormat += CheckMatchForAccountError;
            passWord.onCheckFormat += CheckMatchForPassWordError;
            phoneNumber.onCheckFormat += CheckMatchForPhoneError;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Stops the countdown coroutine and removes the handlers added in OnStart, keeping
            // each += matched by a -=.
            StopAllCoroutines();
            account.onCheckFormat -= CheckMatchForAccountError;
            passWord.onCheckFormat -= CheckMatchForPassWordError;
            phoneNumber.onCheckFormat -= CheckMatchForPhoneError;

        }
        private void ClickEyeBtnEvent(bool m_IsOn)
        {
            // On shows the password as plain text, and off masks it.
            passWord.SetContentType(m_IsOn ? InputField.ContentType.Standard : InputField.ContentType.Password);
        }
        public static void Open(RegistrationCloseHandler onRegistrationClose,bool closeCurrent = false)
        {
            ALGUIControl.OpenWindow(WINDOW_NAME, closeCurrent, onRegistrationClose);
        }
        public static bool IsOpen()
        {
            return ALGUIControl.IsWindowShow(WINDOW_NAME);
        }
        protected override void OnShowIng(params object[] arg)
        {
            base.OnShowIng(arg);
            // arg[0] is the close handler from Open, which OnClosed runs.
            onRegistrationClose = (RegistrationCloseHandler)arg[0];
            this.StopAllCoroutines();
            // Restarts the countdown from the saved end time. If that time is still ahead, the
            // button stays disabled for the remaining seconds. If it has passed, or no code was
            // ever sent and _endTIme is DateTime.MinValue, the loop is skipped and the button is
            // re-enabled with its default text.
            StartCoroutine(Countdown(_endTIme));
        }
        public void ClickConfirmBtn()
        {
            // Checks run in this order, and the first failure opens an error dialog and stops:
            // agreement, account, password, phone, then a non-empty verification code.
            if(!agreementBtn.isOn)
            {
                InformationWindow.Open(dialogTitle, agreementErrorMsg);
                return;
            }
            if (!CheckMatchForAccount)
            {
                InformationWindow.Open(dialogTitle, accountFormatErrorMsg);
                return;
            }
            if (!CheckMatchForPassWord)
            {
                InformationWindow.Open(dialogTitle, passWordFormatErrorMsg);
                return;
            }
            if (!CheckMatchForPhone)
            {
                InformationWindow.Open(dialogTitle, phoneFormatErrorMsg);
                return;
            }
            if (verificationCode.GetInputValue.Equals(""))
            {
                InformationWindow.Open(dialogTitle, verificationCodeErrorMsg);
                return;
            }
            // Nickname is sent as an empty string.
            UserRegisterWindow.Register(account.GetInputValue, passWord.GetInputValue, "", phoneNumber.GetInputValue, verificationCode.GetInputValue, RegisterSuccess, RegisterFail);
        }
        public static void Register(string accountID, string password, string nickname, string phone, string captcha, System.Action<SuccessResponse> successHandle = null, System.Action<FailResponse> failHandle = null)
        {
            Visitor.user.Register(new AccountPasswordRegisterForm(accountID, password, nickname, phone, captcha), successHandle, failHandle);
        }
        DateTime _endTIme;
        public  void ClickSendSmsBtn()
        {
            // The phone is validated before the countdown starts, so an invalid number neither
            // locks the button nor sends a request.
            if (!ServiceFormatConfig.Instance.CheckMatchForPhone(phoneNumber.GetInputValue))
            {
                InformationWindow.Open(dialogTitle, phoneFormatErrorMsg);
                return;
            }
            // Stopping first keeps two countdowns from updating the button text at once.
            this.StopAllCoroutines();
            _endTIme = DateTime.Now.AddSeconds(secound);
            StartCoroutine(Countdown(_endTIme));
            Visitor.captchaModule.SendSmsByPhone(phoneNumber.GetInputValue, SendSmsByPhoneSuccess, SendSmsByPhoneFail);
        }
        /// <summary>
        /// Editor context-menu entry that runs the countdown without sending an SMS.
        /// </summary>
        [ContextMenu("倒计时测试")]
        private void Test()
        {
            this.StopAllCoroutines();
            _endTIme = DateTime.Now.AddSeconds(secound);
            StartCoroutine(Countdown(_endTIme));
        }

        void RegisterSuccess(SuccessResponse obj)
        {
            CloseScreen();
            if(onRegistrationSuccess!=null)
            {
                onRegistrationSuccess(obj);
            }
        }
        void RegisterFail(FailResponse obj)
        {
            // Shows the server's message in an error dialog; unlike success, this path does not
            // close the window.
            InformationWindow.Open(dialogTitle, obj.message);
            if(onRegistrationFailure!=null)
            {
                onRegistrationFailure(obj);
            }
        }
        void SendSmsByPhoneSuccess(SuccessResponse obj)
        {
            UnityEngine.Debug.Log("请求验证码，发送成功");
        }
        void SendSmsByPhoneFail(FailResponse obj)
        {
            InformationWindow.Open(dialogTitle, obj.message);

        }
        /// <summary>
        /// Marks SMS as busy and disables the send button until endTime, refreshing the label about
        /// once a second.
        /// </summary>
        IEnumerator Countdown(System.DateTime endTime)
        {
            smsIsBusy = true;
            sendSmsBtn.interactable = false;
            while (DateTime.Now < endTime)
            {
                // Shows whole seconds left, truncated: 59.7 seconds remaining displays "59".
                sendSmsBtnText.text =((int)(endTime - System.DateTime.Now).TotalSeconds)+"";
                yield return new WaitForSeconds(1);
            }
            sendSmsBtn.interactable = true;
            smsIsBusy = false;
            // Restores the send button's label once the end time has passed.
            sendSmsBtnText.text = "获取";
        }
        public void ClickBackBtn()
        {
            CloseScreen();
        }

        /// <summary>
        /// Each property re-reads its field's current input and runs the matching
        /// ServiceFormatConfig check on every access.
        /// </summary>
        bool CheckMatchForAccount { get { return ServiceFormatConfig.Instance.CheckMatchForAccount(account.GetInputValue); } }

        bool CheckMatchForPassWord { get { return ServiceFormatConfig.Instance.CheckMatchForPassWord(passWord.GetInputValue); } }

        bool CheckMatchForPhone { get { return ServiceFormatConfig.Instance.CheckMatchForPhone(phoneNumber.GetInputValue); } }

        /// <summary>
        /// Sets the field's error message only when the check fails.
        /// </summary>
        void CheckMatchForAccountError()
        {
            if (!CheckMatchForAccount)
            {
                account.errorMessage.text = accountFormatErrorMsg;
            }
        }
        void CheckMatchForPassWordError()
        {
            if (!CheckMatchForPassWord)
            {
                passWord.errorMessage.text = passWordFormatErrorMsg;
            }
        }
        void CheckMatchForPhoneError()
        {
            if (!CheckMatchForPhone)
            {
                phoneNumber.errorMessage.text = phoneFormatErrorMsg;
            }
        }
        protected override void OnClosed()
        {
            base.OnClosed();
            // Runs the handler from Open, which UserLoginWindow uses to reopen the login window.
            if (onRegistrationClose != null)
            {
                onRegistrationClose();
            }
        }
    }
}
