/*
 * Runs one HTTP POST with a raw JSON body on a coroutine and reports the outcome through one
 * success or fail callback. Start stores the callbacks and launches Request through
 * CoroutineManager. Request sends the body with the JSON content type and any extra headers, polls
 * until the request is done, and keeps the response text and error text. Whichever callback fires
 * clears both callbacks and then disposes the object, which stops the coroutine. ResponseData and
 * ResponseError stay readable afterwards, which is how callers read the result inside their
 * callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
namespace ObvaLor
{
    /// <summary>
    /// Http请求基础类，封装UnityWebRequest 采用Json传递参数
    /// </summary>
    public class JsonRequestAction
    {
        #region 属性
        /// <summary>
        /// 请求地址
        /// </summary>
        public string RequestURL => _url;

        /// <summary>
        /// 服务器响应的数据
        /// </summary>
        public string ResponseData => _responseData;

        /// <summary>
        /// 服务器响应的错误信息
        /// </summary>
        public string ResponseError => _responseError;

        /// <summary>
        /// 请求是否成功
        /// </summary>
        public bool IsRequestSuccess => _isRequestSuccess;

        /// <summary>
        /// Unity Web 请求对象实例
        /// </summary>
        public UnityWebRequest WebRequest => _webRequest;
        #endregion

        #region 变量
        /// <summary>
        /// 请求URL
        /// </summary>
        private string _url;

        /// <summary>
        /// From表单
        /// </summary>
        private WWWForm _form;

        /// <summary>
        /// Jsob数据
        /// </summary>
        private string _jsonData;

        /// <summary>
        /// Handle of the running Request coroutine, kept so Dispose can stop it.
        /// </summary>
        private Coroutine _cacheCoroutine;

        /// <summary>
        /// 是否请求成功
        /// </summary>
        private bool _isRequestSuccess;

        /// <summary>
        /// Starts empty rather than null, so callers reading it before or without a reply see an
        /// empty string.
        /// </summary>
        private string _responseData = "";
        private string _responseError = "";

        /// <summary>
        /// 请求对象
        /// </summary>
        private UnityWebRequest _webRequest;

        /// <summary>
        /// 进度回调
        /// </summary>
        private Action<float> _progressCallBack;

        /// <summary>
        /// 头部
        /// </summary>
        private List<KeyValuePair<string, string>> _headers;
        #endregion

        /// <param name="url">请求URL</param>
        /// <param name="jsonData">jsonData请求数据</param>
        /// <param name="headers">请求头</param>
        public JsonRequestAction(string url, string jsonData, List<KeyValuePair<string, string>> headers = null)
        {
            this._url = url;
            this._jsonData = jsonData;
            this._headers = headers;
        }

        private Action _successCallBack;
        private Action<string> _failCallBack;

        /// <summary>
        /// 开始请求
        /// </summary>
        /// <param name="successHandle">成功回调</param>
        /// <param name="failHandle">失败回调</param>
        public void Start(Action successHandle, Action<string> failHandle = null)
        {
            // Callbacks are stored before the coroutine starts, so they are in place before
            // Request invokes either one.
            _successCallBack = successHandle;
            _failCallBack = failHandle;
            OnStartImplement();
        }

        #region Dispose
        private bool _isDisposed;

        public void Dispose()
        {
            // Makes Dispose idempotent; the coroutine is stopped at most once.
            if (_isDisposed)
                return;

            _isDisposed = true;
            OnDisposeHandle();
        }
        #endregion

        private void OnStartImplement()
        {
            _cacheCoroutine = CoroutineManager.StartOneCoroutine(Request());
        }

        protected void OnDisposeHandle()
        {
            if (_cacheCoroutine != null)
            {
                // Stops the request coroutine even when Dispose is called from inside it by
                // FinishCallBack or FailCallBack. Clearing the handle lets a later call skip this
                // step.
                CoroutineManager.StopOneCoroutine(_cacheCoroutine);
                _cacheCoroutine = null;
            }

            _progressCallBack = null;
        }

        /// <summary>
        /// 协议方法 处理Web请求
        /// </summary>
        private IEnumerator Request()
        {
            // Reset so IsRequestSuccess is false while the request is in flight and after any
            // failure.
            _isRequestSuccess = false;
            //创建网络访问对象
            UnityWebRequest www = UnityWebRequest.PostWwwForm(_url, _jsonData);
            // PostWwwForm url-encodes its string as a form body; the JSON is sent as it is.
            www.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(_jsonData));
            //指定 Header 内容类型为 Application-Json 类型
            www.SetRequestHeader("Content-Type", "application/json");
            // Extra headers are applied after Content-Type, so an entry with the same name
            // replaces the JSON content type.
            if (_headers != null)
            {
                foreach(var keyPair in _headers)
                {
                    www.SetRequestHeader(keyPair.Key, keyPair.Value);
                }
            }
            //记录引用
            _webRequest = www;

            //表单提交 操作：采用异步协同
            var unityWebRequestAsyncOperation = www.SendWebRequest();

            // Polls once per frame until the send completes, passing the progress fraction to the
            // progress callback when one is set.
            while (!unityWebRequestAsyncOperation.isDone)
            {
                if (_progressCallBack != null)
                    _progressCallBack(unityWebRequestAsyncOperation.progress);
                yield return null;
            }

            // By this point the operation is already done, so this yield only adds one more wait
            // before the result is read.
            yield return unityWebRequestAsyncOperation;

            // The body is read before the status check, so an HTTP error's body is still available
            // through ResponseData in the fail path.
            _responseData = www.downloadHandler.text;

            // Both HTTP status errors and network-level errors are treated as failures.
            if (www.isHttpError || www.isNetworkError)
            {
                _responseError = www.error;
                FailCallBack(www.error);
            }
            else
            {
                // Set before FinishCallBack so the success callback sees IsRequestSuccess as true.
                _isRequestSuccess = true;
                FinishCallBack();
            }
        }

        protected void FinishCallBack()
        {
            // Both callbacks are copied and cleared before invoking, so at most one of them ever
            // runs for this request.
            var cache = _successCallBack;
            _successCallBack = null;
            _failCallBack = null;
            cache?.Invoke();
            // Dispose runs after the callback, so the callback can still read ResponseData.
            Dispose();
        }

        protected void FailCallBack(string reason)
        {
            // Mirrors FinishCallBack: clears both callbacks before invoking the fail one, then
            // disposes.
            var cache = _failCallBack;
            _failCallBack = null;
            _successCallBack = null;
            cache?.Invoke(reason);
            Dispose();
        }
    }

}
