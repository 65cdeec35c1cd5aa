/*
 * Runs the base class's validity check against a remote authorization service. CheckExpire picks
 * the id for the current build platform, a coroutine POSTs it as JSON, and the response sets
 * isValid. When the request fails, the code is not 200, or data is false, GameDisabled is called.
 * The shared instance is created lazily on a new GameObject.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
namespace PrineBex
{
    public class CopyrightProtectionNetwork : CopyrightProtectionBase
    {
        private static CopyrightProtectionBase instance;
        public static new CopyrightProtectionBase Instance
        {
            get
            {
                if (instance==null)
                {
                    instance = new GameObject("CopyRightProtection").AddComponent<CopyrightProtectionNetwork>();
                }

                return instance;
            }
        }
        
        /// <summary>
        /// 检查过期
        /// </summary>
        protected override void CheckExpire()
        {
            var authorityId = "";
            // The first entry whose buildPlatform matches wins; with no match, the request still
            // goes out with authorityId left at its initial value.
            if (copyrightSetting.networkDatas.Count>0)
            {
                foreach (var item in copyrightSetting.networkDatas)
                {
                    if (item.buildPlatform==copyrightSetting.buildPlatformName)
                    {
                        authorityId = item.id;
                        break;
                    }
                }
            }
            
            GetTaskTimingIsValid(copyrightSetting.authorityPath,authorityId);
        }
        
        /// <summary>
        /// Left empty, so this variant adds no remaining-time text to desc.
        /// </summary>
        protected override void DrawRemainingTime(ref string desc)
        {
        }
        
        /// <summary>
        /// 获取定时任务是否有效
        /// </summary>
        void GetTaskTimingIsValid(string path,string authorityId)
        {
            StartCoroutine(GetRequestData(path,ToJsonData(authorityId)));
        }

        /// <summary>
        /// JsonUtility fills this class from the response body, so the field names must match the
        /// JSON keys code, data and message.
        /// </summary>
        [Serializable]
        public class ResponseData
        {
            public int code;
            public bool data;
            public string message;
        }
        
        private string ToJsonData(string data)
        {
            // The body is built by concatenation; for example, an id of abc gives {"id":"abc"}.
            return "{\"id\":\""+data+"\"}";
        }

        IEnumerator GetRequestData(string requestPath,string jsonData)
        {
            var request = new UnityWebRequest(requestPath,"POST");
            byte[] bodyRaw = null;
            if (!String.IsNullOrEmpty(jsonData))
            {
                bodyRaw = System.Text.Encoding.UTF8.GetBytes(jsonData);
            }

            request.uploadHandler=new UploadHandlerRaw(bodyRaw);
            request.uploadHandler.contentType = "application/json;charset=utf-8";
            request.downloadHandler=new DownloadHandlerBuffer();
            

            // Suspends the coroutine until the request completes.
            yield return request.Send();
            // Either error flag counts as failure and is passed on as a null response, which
            // RequestCallBack treats as invalid.
            if (request.isHttpError||request.isNetworkError)
            {
                Debug.LogError(request.error);
                RequestCallBack(null);
                yield break;
            }

            RequestCallBack(JsonUtility.FromJson<ResponseData>(request.downloadHandler.text));
        }
        
        /// <summary>
        /// 定时任务响应回调
        /// </summary>
        /// <param name="responseData"></param>
        void RequestCallBack(ResponseData responseData)
        {
            // A missing response or a code other than 200 marks the check invalid; only a 200
            // response passes its data flag through as the result.
            if (responseData==null)
            {
                isValid = false;
            }else if (responseData.code!=200)
            {
                Debug.Log($"鉴权失败:{responseData.message}");
                isValid = false;
            }
            else
            {
                isValid = responseData.data;
            }
            
            Expired(!isValid);
        }

        void Expired(bool isExpired)
        {
            // Only the expired case acts; a valid result leaves the game running with no further
            // call.
            if (isExpired)
            {
                GameDisabled();
            }
        }
    }
}
