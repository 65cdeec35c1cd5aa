using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace ObvaLor
{
    /// <summary>
    /// 业务模块基类：除了Json请求，还可以上传表单(MultiRequest)和下载文件(DownLoadRequest)
    /// </summary>
    public class BaseModule : BaseWebModule
    {
        /// <summary>
        /// One client shared by all modules; HttpClient is meant to be reused rather than created
        /// for each request.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// 发起请求，表单上传与文件下载走HttpClient，其余走Json请求
        /// </summary>
        public new void PostData<T1>(string method, BasePostForm form, Action<T1> successHandle, Action<FailResponse> failHandle) where T1 : BaseResponse
        {
            // Ordinary forms use the Json request of the base module; only upload and download
            // continue below.
            if (!(form is MultiRequest) && !(form is DownLoadRequest))
            {
                base.PostData(method, form, successHandle, failHandle);
                return;
            }
            string domain = RequestManager.CombineUrlAndProjectName(ServiceConfig.Instance.Url);
            string url = RequestManager.CombineUrl(domain, method);
            LogUtils.Log("[Http]" + url);
            HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, url);
            // A download request sends no body, only the optional token header.
            if (form is MultiRequest multiRequest)
            {
                message.Content = multiRequest.content;
            }
            // Methods listed in the config are sent without the token header; names must match
            // exactly.
            if (!ServiceConfig.Instance.ignoreTokenMethods.Contains(method))
            {
                message.Headers.TryAddWithoutValidation("token", Visitor.user.Token);
            }
            CoroutineManager.StartOneCoroutine(Request(message, form is DownLoadRequest, successHandle, failHandle));
        }

        /// <summary>
        /// 等待请求完成，回调在主线程执行
        /// </summary>
        private IEnumerator Request<T1>(HttpRequestMessage message, bool isDownLoad, Action<T1> successHandle, Action<FailResponse> failHandle) where T1 : BaseResponse
        {
            string url = message.RequestUri.ToString();
            Task<HttpResponseMessage> send = _httpClient.SendAsync(message);
            // Polling the task every frame keeps all callbacks on the main thread instead of a
            // thread-pool continuation.
            while (!send.IsCompleted)
            {
                yield return null;
            }
            // Network errors reach failHandle carrying only the exception message.
            if (send.IsFaulted)
            {
                LogUtils.Log("[Http]" + url + "Request Fail: " + send.Exception.GetBaseException().Message);
                failHandle?.Invoke(new FailResponse { message = send.Exception.GetBaseException().Message });
                yield break;
            }
            Task<byte[]> read = send.Result.Content.ReadAsByteArrayAsync();
            while (!read.IsCompleted)
            {
                yield return null;
            }
            byte[] bytes = read.Result;
            string text = Encoding.UTF8.GetString(bytes);
            // A non-success HTTP status has its body parsed as a FailResponse.
            if (!send.Result.IsSuccessStatusCode)
            {
                LogUtils.Log("[Http]" + url + "Request Fail: " + text);
                failHandle?.Invoke(JsonUtil.ParserResponse<FailResponse>(text));
                yield break;
            }
            if (isDownLoad)//下载：返回文件内容
            {
                LogUtils.Log("[Http]" + url + "Response: " + bytes.Length + " bytes");
                // Downloads build the response here, so T1 needs a parameterless constructor and
                // must derive from SuccessResponse to hold the bytes.
                T1 response = Activator.CreateInstance<T1>();
                response.code = RequestManager.SuccessCode;
                (response as SuccessResponse).responseBytes = bytes;
                successHandle?.Invoke(response);
                yield break;
            }
            LogUtils.Log("[Http]" + url + "Response: " + text);
            T1 result = JsonUtil.ParserResponse<T1>(text);
            // A success HTTP status can still carry a failing code in the Json body.
            if (result.code != RequestManager.SuccessCode)//失败回调
            {
                failHandle?.Invoke(JsonUtil.ParserResponse<FailResponse>(text));
            }
            else//成功回调
            {
                successHandle?.Invoke(result);
            }
        }
    }
}
