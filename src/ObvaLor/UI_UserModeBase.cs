using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor {
    /// <summary>
    /// 管理子UI组件状态
    /// </summary>
    public abstract class UI_UserModeBase : MonoBehaviour
    {
        public string switchStr;
        public Text tipsText;

        protected bool checkAction;

        public bool CheckAction => checkAction;

        /// <summary>
        /// 检查输入是否符合规范
        /// </summary>
        public abstract void CheckInputToAction();
        /// <summary>
        /// 初始化
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// 执行请求动作
        /// </summary>
        /// <returns></returns>
        public abstract bool UserUrl(System.Action<SuccessResponse> successHandle, System.Action<FailResponse> failHandle);

        /// <summary>
        /// 调用服务器接口成功
        /// </summary>
        /// <param name="form"></param>
        /// <param name="successHandle">非主动调用</param>
        public virtual void UrlSuccess(SuccessResponse form, System.Action<SuccessResponse> successHandle)
        {
            // The handler runs before the message is logged and the input is checked again.
            successHandle?.Invoke(form);
            UnityEngine.Debug.Log(form.message);
            CheckInputToAction();
        }

        /// <summary>
        /// 调用服务器接口失败
        /// </summary>
        /// <param name="form"></param>
        /// <param name="failHandle">非主动调用</param>
        public virtual void UrlFail(FailResponse form, System.Action<FailResponse> failHandle)
        {
            failHandle?.Invoke(form);
        }

        private int _tipsCount;

        public async void ShowTips(string text)
        {
            // With no tips text assigned, the tip is dropped and the counter stays unchanged.
            if (tipsText == null)
            {
                return;
            }
            tipsText.text = text;
            // Each call takes a new number, and only the timer holding the latest one clears the
            // text. With tips at 0 s and 2 s, the first timer fires at 3 s, finds 1 != 2 and
            // leaves the text; the second clears it at 5 s.
            int count = ++_tipsCount;
            await Task.Delay(3000);
            // Only the latest tip is cleared, and not once its text is destroyed.
            if (count == _tipsCount && tipsText != null)
                tipsText.text = "";
        }
    }
}
