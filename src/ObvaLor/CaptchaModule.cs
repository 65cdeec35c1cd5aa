using System;

namespace ObvaLor
{
    /// <summary>
    /// 验证码
    /// </summary>
    public class CaptchaModule : BaseModule
    {
        /// <summary>
        /// 给手机号发送验证码短信
        /// </summary>
        public void SendSmsByPhone(string phone, Action<SuccessResponse> successHandle, Action<FailResponse> failHandle)
        {
            // The phone is not format-checked here; ServiceFormatConfig.CheckMatchForPhone
            // performs that check.
            PostData("sendSms", new PhoneForm(phone), successHandle, failHandle);
        }
    }
}
