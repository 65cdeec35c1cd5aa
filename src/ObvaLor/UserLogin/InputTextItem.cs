using System;
using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor.UserLogin
{
    /// <summary>
    /// 带错误提示的输入框
    /// </summary>
    public class InputTextItem : MonoBehaviour
    {
        public InputField inputField;

        /// <summary>
        /// 格式错误提示
        /// </summary>
        public Text errorMessage;

        /// <summary>
        /// 输入结束时调用，用于检查格式
        /// </summary>
        public event Action onCheckFormat;

        public string GetInputValue => inputField.text;

        public string SetInpuValue
        {
            set { inputField.text = value; }
        }

        /// <summary>
        /// Every end of editing rechecks the format, even when focus leaves without a change.
        /// </summary>
        void Awake() => inputField.onEndEdit.AddListener(_ => CheckFormat());

        public void SetContentType(InputField.ContentType contentType)
        {
            inputField.contentType = contentType;
        }

        /// <summary>
        /// 输入框的 onEndEdit 调用：清掉旧提示再检查格式
        /// </summary>
        public void CheckFormat()
        {
            // With no handler attached, the message is only cleared.
            errorMessage.text = "";
            onCheckFormat?.Invoke();
        }
    }
}
