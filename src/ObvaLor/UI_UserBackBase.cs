/*
 * Drives a page that holds several input modes, such as account or phone, and shows one of them at
 * a time. Start initialises the page and shows the first mode. Every frame Update re-validates the
 * visible mode and enables the action button to match. SwitchMode cycles to the next mode, and
 * ActionToUrl submits the visible mode's request.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor
{
    /// <summary>
    /// 管理UI组件状态
    /// </summary>
    public abstract class UI_UserBackBase : MonoBehaviour
    {
        public Button button_Action;
        public UI_UserModeBase[] modeArr;
        public Text text_Switch;

        /// <summary>
        /// Index into modeArr of the visible mode; modeArr must be non-empty, or the modulo in
        /// SwitchMode divides by zero.
        /// </summary>
        protected int currentLoginIndex;

        public void Start()
        {
            Init();
        }

        protected virtual void Init()
        {
            // Starts at the last index so that the increment in SwitchMode wraps to 0. With three
            // modes, the index is set to 2 and then becomes (2 + 1) % 3 = 0, so the first mode
            // shows first.
            currentLoginIndex = modeArr.Length - 1;
            SwitchMode(true);
        }

        /// <summary>
        /// 调用服务器接口成功
        /// </summary>
        /// <param name="form"></param>
        public abstract void UrlSuccess(SuccessResponse form);
        /// <summary>
        /// 调用服务器接口失败
        /// </summary>
        /// <param name="form"></param>
        public abstract void UrlFail(FailResponse form);

        protected void Update()
        {
            UpdateAction();
        }

        protected virtual void UpdateAction()
        {
            UI_UserModeBase modeBase = modeArr[currentLoginIndex];
            // The Unity object check skips a destroyed or unassigned mode entry.
            if (!modeBase) return;
            // Runs every frame, so the mode's tips and checkAction always reflect the current
            // field contents.
            modeBase.CheckInputToAction();
            SetActionButton(modeBase.CheckAction);
        }

        public void SetActionButton(bool active)
        {
            button_Action.interactable = active;
        }

        public void SwitchMode(bool needInit)
        {
            // Advances cyclically: with three modes, index 2 moves to 0.
            currentLoginIndex = (currentLoginIndex + 1) % modeArr.Length;

            foreach (var mode in modeArr)
            {
                // When needInit is true every mode is reset, not just the one being shown.
                if(needInit)mode.Init();
                mode.gameObject.SetActive(false);
                if (mode == modeArr[currentLoginIndex])
                {
                    mode.gameObject.SetActive(true);
                    text_Switch.text = mode.switchStr;
                    // Validates the newly shown mode at once, so its button state is correct
                    // before the next Update.
                    mode.CheckInputToAction();
                }
            }
        }

        public void ActionToUrl()
        {
            UI_UserModeBase modeBase = modeArr[currentLoginIndex];
            if (!modeBase) return;
            // The page's UrlSuccess and UrlFail are passed as handlers; the bool result is ignored
            // here.
            modeBase.UserUrl(UrlSuccess, UrlFail);
        }
    }
}
