/*
 * Sends a JSON POST to the configured service and turns the reply into typed response objects for
 * the caller. PostData builds the URL, body and headers, then hands them to a JsonRequestAction.
 * When the transport completes, PostData parses the body as T1 and routes it to the success or
 * fail callback based on the response code. A transport error is parsed as a FailResponse instead.
 * Parsing goes through JsonUtil.ParserResponse, so a body that cannot be parsed still yields a
 * response object rather than an exception.
 */
using System.Collections.Generic;
using System;
using UnityEngine.Networking;
using UnityEngine;

namespace ObvaLor
{
    public class BaseWebModule
    {
        /// <summary>
        /// OnInit is virtual and is called from this base constructor, so a derived override runs
        /// before the derived class's own constructor body. Fields that the derived class assigns
        /// in its constructor are not yet set when OnInit runs.
        /// </summary>
        public BaseWebModule()
        {
            OnInit();
        }
        protected virtual void OnInit()
        {
        }

        /// <summary>
        /// 发起请求
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <param name="method">方法名</param>
        /// <param name="form">参数体</param>
        /// <param name="successHandle">成功回调</param>
        /// <param name="failHandle">失败回调</param>
        public void PostData<T1>(string method, BasePostForm form, Action<T1> successHandle, Action<FailResponse> failHandle) where T1: BaseResponse
        {
            string domain = RequestManager.CombineUrlAndProjectName(ServiceConfig.Instance.Url);
            string url = RequestManager.CombineUrl(domain, method);
            // A null form still sends a valid JSON body: the empty object "{}".
            string jsonBody = form != null ? ToJson(form) : "{}";
            LogUtils.Log("[Json]" + url);
            List<KeyValuePair<string, string>> heads = new List<KeyValuePair<string, string>>();
            // Every method gets a "token" header carrying the stored user token, except methods
            // listed in ignoreTokenMethods.
            if (!ServiceConfig.Instance.ignoreTokenMethods.Contains(method))
            {
                heads.Add(new KeyValuePair<string, string>("token", Visitor.user.Token));
            }
            JsonRequestAction request = new JsonRequestAction(url, jsonBody, heads);
            request.Start(() =>
            {
                LogUtils.Log("[Json]" + url + "Response: " + request.ResponseData);
                // A transport success only means the HTTP exchange worked. The server's own code
                // field still decides whether success or fail is called.
                var response = ParserResponse<T1>(request.ResponseData);
                if (response.code != RequestManager.SuccessCode)//失败回调
                {
                    // The same text is parsed a second time as FailResponse, so the fail callback
                    // receives the server's fields, such as message, rather than the T1 object.
                    var failResponse = ParserResponse<FailResponse>(request.ResponseData);
                    LogUtils.Log("[Json]" + url + "Request Fail: " + request.ResponseData);
                    failHandle?.Invoke(failResponse);
                }
                else//成功回调
                {
                    successHandle?.Invoke(response);
                }
            }, s =>
            {
                // An HTTP error often carries a body. When the body is empty, the transport error
                // string is parsed instead. That string is usually not JSON, so ParserResponse
                // falls back to an empty FailResponse whose responseText holds the error string.
                string data = request.ResponseData;
                if (string.IsNullOrEmpty(data))
                {
                    data = request.ResponseError;
                }
                LogUtils.Log("[Json]" + url + "Request Fail: " + data);
                var failResponse = ParserResponse<FailResponse>(data);
                failHandle?.Invoke(failResponse);
            });
        }

        private T ParserResponse<T>(string text) where T : BaseResponse
        {
            return JsonUtil.ParserResponse<T>(text);
        }
        #region Json
        public string ToJson(object data)
        {
            return JsonUtil.ToJson(data);
        }

        public static T FromJson<T>(string json)
        {
            return JsonUtil.FromJson<T>(json);
        }
        #endregion

    }
}
