/*
 * Shows one full-screen view at a time inside a single container. ChangeView closes the current
 * view, then gets or creates the cached View for the new screen, sets its container and motion,
 * binds its events and shows it. If the prefab is not ready, showing waits for UI_LOAD_COMPLETE.
 * Queries about the current view go through the screen bound to that View.
 */
using System;
using UnityEngine;

namespace PrineBex
{
    public class ViewManager : BaseViewManager
    {
        private Transform _container;
        private View _currentView;

        public ViewManager(Transform container)
        {
            _container = container;
        }

        public bool IsCurrentView(EgoView view)
        {
            return IsCurrentView(view.GetType());
        }

        public bool IsCurrentView<T>()
        {
            return IsCurrentView(typeof(T));
        }

        public bool IsCurrentView(Type viewType)
        {
            // Returns false when no view has been changed to yet or its screen has been destroyed.
            if (_currentView == null) return false;
            if (_currentView.UI == null) return false;
            return _currentView.UI.IsScreen(viewType);
        }

        public string CurrentViewSpecialKey
        {
            get
            {
                if (_currentView == null) return "";
                if (_currentView.UI == null) return "";
                return _currentView.UI.specialKey;
            }
        }

        public EgoView CurrentView
        {
            get
            {
                if (_currentView == null) return null;
                if (_currentView.UI == null) return null;
                // ChangeView only ever binds EgoView screens, so this cast holds for Views it
                // created.
                return (EgoView) _currentView.UI;
            }
        }
        
        public void ChangeView(EgoView ui, BaseUIMotion motion = null, IUIParam param = null)
        {
            if (_currentView != null)
            {
                _currentView.Close();
            }

            View view = GetOrCreateView(ui);
            view.SetContainer(_container);
            view.SetMotion(motion);
            _currentView = view;
            
            BindViewEvent(view);
            if (ui.IsPrefabComplete)
            {
                AppearView(view, ui, param);
            }
            else
            {
                //等待资源加载完成之后 才显示界面
                new EventProcess(ui, EventIds.UI_LOAD_COMPLETE, () =>
                {
                    AppearView(view, ui, param);
                }, true);
            }
            
            // CHANGED is dispatched right away, before the new view appears when its prefab is
            // still loading.
            DispatchEvent(EventIds.CHANGED);
        }

        private void AppearView(View view, EgoView ui, IUIParam param = null)
        {
            view.Show(ui, param);
        }

        public void CloseView(EgoView ui)
        {
            View view = GetView(ui);
            if (view == null)
            {
                return;
            }

            // The View is closed but stays cached; only CleanView removes it.
            view.Close(); //异步不能马上移除
        }

        /// <summary>
        /// 设置透明度
        /// </summary>
        /// <param name="alpha"></param>
        public void SetVisibility(float alpha)
        {
            // The alpha is set on the container's CanvasGroup, added on first use, so it affects
            // every view inside the container.
            CanvasGroup cg = _container.GetOrAddComponent<CanvasGroup>();
            cg.alpha = alpha;
        }
    }
}
