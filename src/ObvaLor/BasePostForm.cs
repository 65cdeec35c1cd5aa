using System.Net.Http;
using Newtonsoft.Json;

namespace ObvaLor
{
    /// <summary>
    /// 请求参数体基类，字段转成Json发送
    /// </summary>
    public class BasePostForm
    {
    }

    /// <summary>
    /// 账号(用户名/邮箱/手机号)+密码 传参
    /// </summary>
    public class AccountPasswordForm : BasePostForm
    {
        /// <summary>
        /// JsonProperty puts the field into the posted Json under its own name.
        /// </summary>
        [JsonProperty]
        public string account;

        [JsonProperty]
        public string password;

        /// <summary>
        /// 0:账号 1:手机号
        /// </summary>
        [JsonProperty]
        public int type;

        public AccountPasswordForm(string account, string password, int type)
        {
            this.account = account;
            this.password = password;
            this.type = type;
        }
    }

    /// <summary>
    /// Token 传参
    /// </summary>
    public class TokenForm : BasePostForm
    {
        [JsonProperty]
        public string token;

        public TokenForm(string token)
        {
            this.token = token;
        }
    }

    /// <summary>
    /// 敏感词检测/替换 传参
    /// </summary>
    public class SensitiveWordPostForm : BasePostForm
    {
        [JsonProperty]
        public string content;

        public SensitiveWordPostForm(string content)
        {
            this.content = content;
        }
    }

    /// <summary>
    /// 表单上传(multipart/form-data)请求
    /// </summary>
    public class MultiRequest : BasePostForm
    {
        public MultipartFormDataContent content;

        /// <summary>
        /// BaseModule sends this content as the request body and builds no Json for it.
        /// </summary>
        public MultiRequest(MultipartFormDataContent content)
        {
            this.content = content;
        }
    }

    /// <summary>
    /// 文件下载请求
    /// </summary>
    public class DownLoadRequest : BasePostForm
    {
        public enum DownLoadType
        {
            /// <summary>
            /// 以字节数组返回，放在 SuccessResponse.responseBytes
            /// </summary>
            ByteArray,
        }

        public DownLoadType downLoadType;

        /// <summary>
        /// ByteArray is the only type, and BaseModule returns the bytes without reading this value.
        /// </summary>
        public DownLoadRequest(DownLoadType downLoadType)
        {
            this.downLoadType = downLoadType;
        }
    }
}
