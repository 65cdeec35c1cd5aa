using System;

namespace ObvaLor
{
    /// <summary>
    /// 用户信息
    /// </summary>
    [Serializable]
    public class UserInfoData
    {
        public string userId;

        public string nickName;

        /// <summary>
        /// 账号所在平台ID
        /// </summary>
        public string platformId;

        /// <summary>
        /// 生日，未实名时为null
        /// </summary>
        public string birthday;
    }
}
