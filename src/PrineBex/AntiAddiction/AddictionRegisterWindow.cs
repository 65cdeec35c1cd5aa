using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 实名认证窗口：姓名和身份证号交给实名制接口校验，通过后保存生日
    /// </summary>
    public class AddictionRegisterWindow : AntiWindow
    {
        public const string WINDOW_NAME = "AddictionRegisterWindow";

        public Text tipsText;
        public InputField nameInput;
        public InputField idInput;
        public Button confirmBtn;

        [Serializable]
        private class RealIdForm
        {
            public string name;
            public string idNo;
        }

        [Serializable]
        private class RealIdResponse
        {
            public string code;
            public string message;
        }

        public static void Open()
        {
            AntiGUIControl.OpenWindow(WINDOW_NAME);
        }

        public static bool IsOpen()
        {
            return AntiGUIControl.IsWindowShow(WINDOW_NAME);
        }

        protected override void OnAwake()
        {
            confirmBtn.onClick.AddListener(ClickConfirmBtn);
        }

        protected override void OnShowIng(params object[] args)
        {
            tipsText.text = AntiSetting.Instance.GeneralSetting.registerTips;
        }

        public void ClickConfirmBtn()
        {
            // Each click starts its own request with the input text exactly as typed.
            StartCoroutine(RequestRealId(nameInput.text, idInput.text));
        }

        IEnumerator RequestRealId(string realName, string idNo)
        {
            string url = AntiSetting.Instance.GeneralSetting.isRealIdUrl;
            var json = JsonUtility.ToJson(new RealIdForm { name = realName, idNo = idNo });
            // Post with a string body would send it form-encoded. The upload handler and header
            // below replace that with the raw UTF-8 JSON.
            UnityWebRequest request = UnityWebRequest.Post(url, json);
            // 与设置请求相同，以JSON发送
            request.certificateHandler = new CertHandler();
            request.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(json));
            request.SetRequestHeader("Content-Type", "application/json");
            // Timeout is in seconds; a longer request ends in the error branch below.
            request.timeout = 30;

            yield return request.SendWebRequest();
            if (request.isHttpError || request.isNetworkError)
            {
                Debug.LogError("isRealIdUrl:" + url);
                Debug.LogError(request.error);
                AntiMessageBoard.ShowMessage(request.error, AntiMessageBoard.MessageBoardType.Normal);
                yield break;
            }

            var response = JsonUtility.FromJson<RealIdResponse>(request.downloadHandler.text);
            // The service reports its result as a string code in the body. Any value other than
            // "200" shows the message and leaves the window open for another try.
            if (response.code != "200")
            {
                AntiMessageBoard.ShowMessage(response.message, AntiMessageBoard.MessageBoardType.Normal);
                yield break;
            }

            // Closed first, so this window is gone before the system restarts with the new
            // registration.
            CloseScreen();
            AntiAddictionSystem.Instance.Internal_RegisterSuccess(idNo);
            // 按新的年龄重新检查时限
            AntiAddictionSystem.Instance.RestartSystem();
        }
    }
}
