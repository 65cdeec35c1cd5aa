/*
 * Drives one screen through show and close, with an optional motion played forward on show and
 * backward on close. Show marks the View as shown, creates the screen's asset if needed, activates
 * it and plays the motion. The View becomes showed when the motion's COMPLETE event fires, or at
 * once without a motion. Each stage calls the screen's Internal_ hooks and dispatches SHOW,
 * SHOWED, CLOSE or CLOSED with this View as payload. A screen not marked IsCache is destroyed
 * after closing.
 */
using UnityEngine;

namespace PrineBex
{
    public class View : EventDispatcher
    {
        private Transform _container;
        private BaseUIMotion _motion;

        /// <summary>
        /// _isShow lasts from the start of Show to the end of closing; _isShowed lasts only from
        /// show completion to the start of Close.
        /// </summary>
        private bool _isShow; //界面是否处于显示状态
        private bool _isShowed; //界面是否已经打开完成
        private EgoScreen _ui;
        private IUIParam _uiParam;
        private bool _isAbort; //终止关闭
        private bool _useEffectWhenClose;

        #region API

        public void Bind(EgoScreen ui)
        {
            _ui = ui;
            ui.Internal_Init(this);
        }

        public void SetMotion(BaseUIMotion motion)
        {
            // The old motion's listeners are removed and any running animation is finished first,
            // so it cannot call this View's completion handlers later.
            CleanMotion();
            _motion = motion;
        }

        public void SetContainer(Transform container)
        {
            _container = container;
        }

        public void Show(EgoScreen ui, IUIParam param = null)
        {
            _ui = ui;
            _uiParam = param;

            OnShowing();
            if (_motion != null)
            {
                // A motion still playing, such as a close animation, is finished and unhooked
                // before it is reused for showing.
                if (_motion.IsRunning)
                {
                    CleanMotion();
                }

                _motion.SetAsset(ui);
                _motion.AddListener(EventIds.COMPLETE, OnShowComplete);
                _motion.Play(true);
            }
            else
            {
                OnShowComplete();
            }
        }

        private void OnShowing()
        {
            _isShow = true;
            _isShowed = false;

            if (!_ui.IsCreateComplete)
            {
                //创建UI资源
                Visitor.Logic.CreateAsset(_ui, _ui.Prefab, _container);
            }

            _ui.SetActive(true);
            _ui.Internal_Showing(_uiParam);
            DispatchEvent(EventIds.SHOW, this);
        }

        private void OnShowed()
        {
            _isShowed = true;
            _ui.Internal_Showed();
            DispatchEvent(EventIds.SHOWED, this);
        }

        private void OnClosing()
        {
            _ui.Internal_Closing();
            DispatchEvent(EventIds.CLOSE, this);
        }

        private void OnClosed()
        {
            _isShow = false;
            _ui.SetActive(false);
            _ui.Internal_Closed();
            DispatchEvent(EventIds.CLOSED, this);
            if (!_ui.IsCache)
            {
                // Destroy removes every listener, so managers hear no further events from this
                // View.
                Destroy();
            }
        }

        /// <summary>
        /// 显示完成
        /// </summary>
        private void OnShowComplete()
        {
            if (_motion != null)
            {
                _motion.RemoveListener(EventIds.COMPLETE, OnShowComplete);
            }

            OnShowed();

            // A close asked for before the show is carried out once the show has finished.
            if (_isAbort)
            {
                _isAbort = false;
                Close(_useEffectWhenClose);
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="useEffect">是否带特效</param>
        public void Close(bool useEffect = true)
        {
            // Close before Show: the request and the effect choice are stored for OnShowComplete.
            if (!_isShow)
            {
                _isAbort = true;
                _useEffectWhenClose = useEffect;
                return;
            }

            // The View is shown but still animating in, so the close is ignored.
            if (!_isShowed)
            {
                return;
            }

            // Cleared first so that a second Close during the closing animation returns early.
            _isShowed = false;
            OnClosing();
            if (useEffect && _motion != null)
            {
                if (_motion.IsRunning)
                {
                    //强制动画结束
                    CleanMotion();
                }
                _motion.SetAsset(UI);
                _motion.AddListener(EventIds.COMPLETE, OnCloseComplete);
                _motion.Play(false);
            }
            else
            {
                OnCloseComplete();
            }
        }

        /// <summary>
        /// 关闭完成
        /// </summary>
        private void OnCloseComplete()
        {
            if (_motion != null)
            {
                _motion.RemoveListener(EventIds.COMPLETE, OnCloseComplete);
            }

            OnClosed();
        }

        private void CleanMotion()
        {
            if (_motion != null)
            {
                _motion.RemoveListener(EventIds.COMPLETE, OnShowComplete);
                _motion.RemoveListener(EventIds.COMPLETE, OnCloseComplete);
                if (_motion.IsRunning)
                {
                    _motion.Finish();
                }
            }
        }
        
        public void Destroy()
        {
            if (_motion != null)
            {
                CleanMotion();
            }

            // Removes all listeners, including those the managers added.
            RemoveAllEvent();
            _motion = null;
            _container = null;
            _uiParam = null;
            if (_ui != null)
            {
                _ui.Destroy();
            }

            _ui = null;
        }

        #endregion

        #region 属性

        public bool IsOpen => _isShow;
        public bool IsShowed => _isShowed;
        public EgoScreen UI => _ui;

        #endregion
    }
}
