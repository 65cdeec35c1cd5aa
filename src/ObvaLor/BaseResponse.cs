namespace ObvaLor
{
    /// <summary>
    /// 服务器返回数据基类，格式为 {code,message,data}
    /// </summary>
    public class BaseResponse
    {
        /// <summary>
        /// 状态码，等于 RequestManager.SuccessCode 时为成功
        /// </summary>
        public int code;

        public string message;

        /// <summary>
        /// 服务器返回的原始文本
        /// </summary>
        public string responseText;
    }

    /// <summary>
    /// 请求成功返回
    /// </summary>
    public class SuccessResponse : BaseResponse
    {
        /// <summary>
        /// 下载请求返回的文件内容
        /// </summary>
        public byte[] responseBytes;
    }

    /// <summary>
    /// 请求失败返回
    /// </summary>
    public class FailResponse : BaseResponse
    {
    }
}
