/*
 * Provides the input-field components of the login and registration screens, plus the button that
 * requests an SMS captcha. Each InputFormBase subclass wraps one InputField and supplies its text,
 * a validity rule and the tip to show when the rule fails. CheckToTips ties these together by
 * writing or clearing the tip. CaptchaButtonForm watches a related input, such as the phone field,
 * to enable its button. After a successful SMS request it runs a countdown that keeps the button
 * locked until the countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor
{
    /// <summary>
    /// 账号输入框
    /// </summary>
    public class AccountInputForm : InputFormBase
    {
        public InputField input_Account;

        public override string InputStr => input_Account.text;
        public override string CheckTips => "账号名需5至16位";

        public override void Init()
        {
            base.Init();
            input_Account.text = null;
        }

        public override bool CheckInput()
        {
            string content = input_Account.text;
            // Accepts 5 to 16 characters inclusive: "abcd" (4) fails, while "abcde" (5) and a
            // 16-character name pass.
            if (content.Length < 5 || content.Length > 16)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 登录账号输入框
    /// </summary>
    public class AccountLoginInputForm : InputFormBase
    {
        public InputField input_Account;

        public override string InputStr => input_Account.text;
        public override string CheckTips => "需填写账号名/邮箱/手机号";

        public override void Init()
        {
            base.Init();
            input_Account.text = null;
        }

        public override bool CheckInput()
        {
            // Only emptiness is checked, because this field accepts an account name, an email or a
            // phone number.
            return !string.IsNullOrEmpty(input_Account.text);
        }
    }

    /// <summary>
    /// 验证码输入框
    /// </summary>
    public class CaptchaInputForm : InputFormBase
    {
        public InputField input_Captcha;
        public string getCaptchaStr = "发送短信验证码";
        public string getCaptchaOverStr = "已发送验证码短信";

        public override string InputStr => input_Captcha.text;
        public override string CheckTips => "输入6位验证码";

        public override void Init()
        {
            base.Init();
            input_Captcha.text = null;
        }

        public override bool CheckInput()
        {
            string content = input_Captcha.text;
            return ServiceFormatConfig.Instance.CheckMatchForCaptcha(content);
        }
    }

    /// <summary>
    /// 二次确认密码输入框
    /// </summary>
    public class ConfirmPasswordInputForm : InputFormBase
    {
        public PasswordInputForm passwordInput;
        public InputField input_ConfirmPassword;

        public override string InputStr => input_ConfirmPassword.text;
        public override string CheckTips => "密码不一致";

        public override void Init()
        {
            base.Init();
            input_ConfirmPassword.text = null;
        }

        public override bool CheckInput()
        {
            // The Unity object comparison is true when the reference is unassigned or destroyed;
            // with no password field linked, the confirmation always passes.
            if (passwordInput == false) return true;
            // While the password itself is invalid, this field reports valid. Only the password
            // field's own tip shows until the password passes its own rule.
            if (passwordInput.CheckInput() == false) return true;
            return passwordInput.InputStr == InputStr;
        }
    }

    /// <summary>
    /// Base for single-field inputs. Subclasses supply InputStr and CheckTips and override
    /// CheckInput; the base CheckInput accepts everything.
    /// </summary>
    public abstract class InputFormBase : MonoBehaviour
    {
        public Text text_Tips;

        public abstract string InputStr { get; }
        public abstract string CheckTips {get;}

        public virtual void Init()
        {
            text_Tips.text = null;
        }

        public virtual bool CheckInput()
        {
            return true;
        }

        /// <summary>
        /// Runs the validity rule and mirrors the result into text_Tips. The tip is cleared first,
        /// so a field that becomes valid loses its old message. The result is returned so callers
        /// can combine several fields.
        /// </summary>
        public bool CheckToTips()
        {
            bool results = CheckInput();

            text_Tips.text = null;
            if (results == false)
            {
                text_Tips.text = CheckTips;
            }
            return results;
        }
    }

    /// <summary>
    /// 管理获取验证码C端逻辑
    /// </summary>
    public class CaptchaButtonForm : MonoBehaviour
    {
        public Button button_GetCaptcha;
        public Text text_Captcha;
        public InputFormBase relationInputForm;

        public uint waitTime = 60;
        public string getCaptchaStr = "发送短信验证码";
        public string getCaptchaOverStr = "已发送验证码短信";

        /// <summary>
        /// The button is usable only while the related input passes its own rule and no countdown
        /// is running.
        /// </summary>
        public bool CanGetCaptcha => relationInputForm.CheckInput() && !gettingCaptcha;
        /// <summary>
        /// Set true for the whole countdown after a successful SMS send and back to false when it
        /// ends.
        /// </summary>
        private bool gettingCaptcha = false;//正在获取验证码中

        public void Init()
        {
            SetCaptchaButton(false);
        }

        public void CheckRelationInput()
        {
            SetCaptchaButton(CanGetCaptcha);
        }

        public void SetCaptchaButton(bool active)
        {
            button_GetCaptcha.interactable = active;
            // During a countdown the label is left alone, so the seconds text written by
            // CaptchaCountDown is not overwritten when the button is refreshed.
            if (gettingCaptcha == false)
            {
                text_Captcha.text = getCaptchaStr;
            }
        }

        /// <summary>
        /// 调用发送验证码短信
        /// </summary>
        public void UrlToGetCaptcha()
        {
            // Guards against calls made while the related input is invalid or a countdown is
            // running.
            if (!CanGetCaptcha) return;

            // Disables the button as soon as the send starts.
            SetCaptchaButton(false);

            // The related input's text is sent as the phone number.
            Visitor.user.SendSms(new PhoneForm(relationInputForm.InputStr), SendSmsSuccess, SendSmsFail);
        }

        /// <summary>
        /// Shows the sent text with the remaining seconds, once per second. With r_time 60 the
        /// label reads 60, 59 and so on down to 1. About 60 seconds later gettingCaptcha clears and
        /// the button is re-enabled.
        /// </summary>
        private async void CaptchaCountDown(uint r_time)
        {
            gettingCaptcha = true;

            while (r_time > 0)
            {
                text_Captcha.text = $"{getCaptchaOverStr}({r_time}秒)";
                await System.Threading.Tasks.Task.Delay(1000);
                r_time--;
            }

            gettingCaptcha = false;
            SetCaptchaButton(true);
        }

        public void SendSmsSuccess(SuccessResponse form)
        {
            // The countdown starts only after the server accepts the SMS request.
            CaptchaCountDown(waitTime);
        }

        public void SendSmsFail(FailResponse form)
        {
            // A failed send writes the server's message into the related input's tip text rather
            // than the button label.
            relationInputForm.text_Tips.text = form.message;
        }
    }

    /// <summary>
    /// 密码输入框
    /// </summary>
    public class PasswordInputForm : InputFormBase
    {
        public InputField input_Password;

        public override string InputStr => input_Password.text;
        public override string CheckTips => "密码需8至12位";

        public override void Init()
        {
            base.Init();
            input_Password.text = null;
        }

        public override bool CheckInput()
        {
            string content = input_Password.text;
            // Accepts 8 to 12 characters inclusive: a 7-character password fails, while 8 and 12
            // pass and 13 fails.
            if (content.Length < 8 || content.Length > 12)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// 手机输入框
    /// </summary>
    public class PhoneInputForm : InputFormBase
    {
        public InputField input_Phone;

        public override string InputStr => input_Phone.text;
        public override string CheckTips => "输入正确的11位手机号码";

        public override void Init()
        {
            base.Init();
            input_Phone.text = null;
        }

        public override bool CheckInput()
        {
            string content = input_Phone.text;
            // The phone format rule comes from ServiceFormatConfig rather than this class, as does
            // the captcha rule above.
            return ServiceFormatConfig.Instance.CheckMatchForPhone(content);
        }
    }
}
