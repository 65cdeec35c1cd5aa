using System.Text.RegularExpressions;

namespace ObvaLor
{
    /// <summary>
    /// 账号、密码、手机号、验证码的格式检查
    /// </summary>
    public class ServiceFormatConfig
    {
        private static ServiceFormatConfig _instance;
        public static ServiceFormatConfig Instance => _instance ?? (_instance = new ServiceFormatConfig());

        /// <summary>
        /// 英文字母、数字、下划线，5~16位
        /// </summary>
        private const string accountPattern = "^[A-Za-z0-9_]{5,16}$";

        /// <summary>
        /// 英文字母、数字、下划线，8~16位
        /// </summary>
        private const string passWordPattern = "^[A-Za-z0-9_]{8,16}$";

        /// <summary>
        /// 11位手机号
        /// </summary>
        private const string phonePattern = "^1[0-9]{10}$";

        /// <summary>
        /// 6位数字验证码
        /// </summary>
        private const string captchaPattern = "^[0-9]{6}$";

        public bool CheckMatchForAccount(string account)
        {
            // Regex.IsMatch throws on null input, so callers must pass a non-null string. In .NET,
            // $ also accepts one trailing newline.
            return Regex.IsMatch(account, accountPattern);
        }

        public bool CheckMatchForPassWord(string passWord)
        {
            return Regex.IsMatch(passWord, passWordPattern);
        }

        public bool CheckMatchForPhone(string phone)
        {
            return Regex.IsMatch(phone, phonePattern);
        }

        public bool CheckMatchForCaptcha(string captcha)
        {
            return Regex.IsMatch(captcha, captchaPattern);
        }
    }
}
