/*
 * Manages stacked pop-up windows in one container, with a shared dark modal placed under the
 * topmost modal window. Open gets or creates a View, appends it to _showWindowList so the last
 * entry is the top window, hooks one-shot SHOW and CLOSE handlers, and shows the window once its
 * prefab is loaded. On each show, and when a modal window closes, UpdateWindow finds the topmost
 * created modal window, sets the dark modal's depth to its list index and fades the modal in. When
 * no window is modal it fades the modal out. Clicks on the dark modal are passed to that modal
 * window.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace PrineBex
{
    public class WindowManager : BaseViewManager
    {
        private Transform _container;
        private DarkModal _darkModal;
        private EgoWindow _modalWindow;
        /// <summary>
        /// Kept in opening order, with the top window last. Entries are removed when their View
        /// starts closing.
        /// </summary>
        private List<View> _showWindowList = new List<View>();

        public WindowManager(Transform container, DarkModal darkModal)
        {
            _container = container;
            _darkModal = darkModal;
            _darkModal.AddListener(EventIds.CLICK_MODAL, OnClickModal);
            // The list is empty at this point, so this call hides the dark modal at start.
            UpdateWindow();
        }
        
        /// <summary>
        /// 打开弹窗界面
        /// </summary>
        /// <param name="ui"></param>
        /// <param name="motion"></param>
        /// <param name="param"></param>
        public void Open(EgoWindow ui, BaseUIMotion motion = null, IUIParam param = null)
        {
            // A window already open, matched by instance or by type, is not opened again.
            if (IsOpened(ui))
            {
                return;
            }

            View view = GetOrCreateView(ui);
            view.SetContainer(_container);
            view.SetMotion(motion);
            // These handlers remove themselves when they fire, so they are added again on every
            // Open.
            view.AddListener<View>(EventIds.SHOW, OnShow);
            view.AddListener<View>(EventIds.CLOSE, OnClose);

            BindViewEvent(view);
            if (!_showWindowList.Contains(view))
            {
                _showWindowList.Add(view);
            }

            if (ui.IsPrefabComplete)
            {
                Appear(view, ui, param);
            }
            else
            {
                //等待资源加载完成之后 才显示界面
                new EventProcess(ui, EventIds.UI_LOAD_COMPLETE, () =>
                {
                    Appear(view, ui, param);
                }, true);
            }
        }

        /// <summary>
        /// 关闭弹窗界面
        /// </summary>
        /// <param name="ui"></param>
        public void Close(EgoWindow ui, bool useEffect = true)
        {
            if (!IsOpened(ui))
            {
                return;
            }

            // Closing goes through the window itself; its View leaves the list when the CLOSE
            // event arrives.
            ui.Close(useEffect); //异步不能马上移除
        }

        public bool IsOpened<T>()
        {
            return IsOpened(typeof(T));
        }

        public bool IsOpened(Type windowType)
        {
            foreach (var view in _showWindowList)
            {
                if (view.UI.IsScreen(windowType))
                    return true;
            }

            return false;
        }

        public bool IsOpened(EgoWindow ui)
        {
            // 挂 EgoUIWindow 的窗口逻辑类型都是 EgoWindow，所以先按实例比较
            return _showWindowList.Exists(view => view.UI == ui) || IsOpened(ui.GetType());
        }

        /// <summary>
        /// 当前层级最上面的界面
        /// </summary>
        public EgoWindow TopWindow
        {
            get
            {
                if (_showWindowList.Count > 0)
                {
                    var view = _showWindowList[_showWindowList.Count - 1];
                    return (EgoWindow) view.UI;
                }
                return null;
            }
        }
        
        /// <summary>
        /// 当前层级最上面的界面名
        /// </summary>
        public string TopWindowName
        {
            get
            {
                EgoWindow top = TopWindow;
                if (top != null)
                {
                    return top.ScreenName;
                }

                return "";
            }
        }

        public bool IsTopWindow(EgoWindow ui)
        {
            if (TopWindow == null) return false;
            // Matches the same instance, or any top window of the same screen type.
            return TopWindow == ui || TopWindow.IsScreen(ui.GetType());
        }

        public bool IsTopWindow<T>()
        {
            EgoWindow window = TopWindow;
            return window != null && window.IsScreen(typeof(T));
        }
        
        public void CloseAll(bool useEffect = true)
        {
            // The list is copied first because each close can remove its View from _showWindowList
            // through OnClose while the loop runs.
            var views = _showWindowList.ToArray();
            foreach (var view in views)
            {
                view?.Close(useEffect);
            }
        }

        private void OnClickModal()
        {
            //找到modal的界面 通知点击
            if (_modalWindow != null)
            {
                _modalWindow.Internal_ClickModal();
            }
        }

        #region UI事件处理

        private void OnShow(View view)
        {
            view.RemoveListener<View>(EventIds.SHOW, OnShow);
            UpdateWindow();
            NotifyChanged();
        }

        private void OnClose(View view)
        {
            view.RemoveListener<View>(EventIds.CLOSE, OnClose);
            // CLOSE fires at the start of closing, so the window leaves the list, and stops being
            // TopWindow, before its close animation ends.
            if (_showWindowList.Contains(view))
            {
                _showWindowList.Remove(view);
            }

            //只有在关闭的时候才需要更新Modal显示层级
            //因为Modal窗口打开时会立即更新显示层级 如果只刷新一次 不需要再次更新 
            if (view.UI is EgoWindow windowUI && windowUI.IsModal)
            {
                UpdateWindow();
            }

            NotifyChanged();
        }

        #endregion

        #region 通知事件

        private void NotifyChanged()
        {
            DispatchEvent(EventIds.CHANGED);
        }

        #endregion

        #region Window层级计算

        //层级和Modal标记计算
        private void UpdateWindow()
        {
            _modalWindow = null;
            int tempModalDepth = -1;
            float tempModalAlpha = -1;
            // Walking from the end finds the topmost modal first. For example, with [A modal, B, C
            // modal], i=2 picks C and the dark modal gets depth 2, while A is not treated as the
            // modal window. Windows whose asset is not yet created are skipped.
            for (int i = _showWindowList.Count - 1; i >= 0; --i) //从上层开始
            {
                View view = _showWindowList[i];
                EgoWindow window = view.UI as EgoWindow;
                if (window != null && window.IsCreateComplete)
                {
                    //没有其他Modal的时候才需要需要更新这个界面为Modal
                    if (tempModalDepth == -1 && window.IsModal)
                    {
                        tempModalDepth = i;
                        tempModalAlpha = window.ModalAlpha;
                        _modalWindow = window;
                    }

                    // Every created window's Depth is reset to 0, whether it is modal or not.
                    window.Depth = 0;
                }
            }

            //没有modal情况
            if (tempModalDepth == -1)
            {
                //隐藏遮罩
                HideDarkModal();
                return;
            }

            //设置Modal显示 更新层级
            _darkModal.SetAsLastSibling();
            _darkModal.Depth = tempModalDepth;
            ShowDarkModal(tempModalAlpha);
        }

        private void ShowDarkModal(float alpha)
        {
            // The alpha is reset to 0 first, so each show fades in from fully transparent to the
            // window's ModalAlpha.
            _darkModal.SetAlpha(0);
            _darkModal.SetActive(true);
            _darkModal.SetAlpha(alpha, _darkModal.tweenDuration, null);
        }

        private void HideDarkModal()
        {
            // The modal is deactivated only after the fade to 0 finishes.
            _darkModal.SetAlpha(0, _darkModal.tweenDuration, () => { _darkModal.SetActive(false); });
        }
        #endregion

        /// <summary>
        /// 外部流程控制
        /// </summary>
        /// <param name="view"></param>
        /// <param name="ui"></param>
        /// <param name="param"></param>
        private void Appear(View view, EgoWindow ui, IUIParam param = null)
        {
            //执行 逻辑 + 动画
            view.Show(ui, param);
        }
    }
}
