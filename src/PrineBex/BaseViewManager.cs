/*
 * Keeps one View per screen in a cache and re-dispatches each bound View's show, showed, close and
 * closed events as its own events, with the View as payload. A low-memory event from the game
 * center triggers CleanCache, which destroys and drops every cached View that is not open.
 * Subclasses get Views through GetView or GetOrCreateView and call BindViewEvent before showing
 * them; the closed handler unbinds them again.
 */
using System.Collections.Generic;

namespace PrineBex
{
    public class BaseViewManager : EventDispatcher
    {
        //缓存
        protected Dictionary<EgoScreen, View> _cacheViews = new Dictionary<EgoScreen, View>();

        public BaseViewManager()
        {
            Init();
        }

        private void Init()
        {
            Visitor.GameCenter.AddListener(EventIds.LOW_MEMORY, LowMemoryHandle);
        }

        private void LowMemoryHandle()
        {
            CleanCache();
        }

        protected void BindViewEvent(View view)
        {
            view.AddListener<View>(EventIds.SHOW, OnShowHandle);
            view.AddListener<View>(EventIds.SHOWED, OnShowedHandle);
            view.AddListener<View>(EventIds.CLOSE, OnCloseHandle);
            view.AddListener<View>(EventIds.CLOSED, OnClosedHandle);
        }

        protected void UnBindViewEvent(View view)
        {
            view.RemoveListener<View>(EventIds.SHOW, OnShowHandle);
            view.RemoveListener<View>(EventIds.SHOWED, OnShowedHandle);
            view.RemoveListener<View>(EventIds.CLOSE, OnCloseHandle);
            view.RemoveListener<View>(EventIds.CLOSED, OnClosedHandle);
        }

        private void OnShowHandle(View view)
        {
            DispatchEvent(EventIds.SHOW, view);
        }

        private void OnShowedHandle(View view)
        {
            DispatchEvent(EventIds.SHOWED, view);
        }

        private void OnCloseHandle(View view)
        {
            DispatchEvent(EventIds.CLOSE, view);
        }

        private void OnClosedHandle(View view)
        {
            // A reopened View has lost its bindings here, which is why the subclasses call
            // BindViewEvent each time they show one.
            UnBindViewEvent(view);
            DispatchEvent(EventIds.CLOSED, view);
        }

        //清理没有开启的界面
        public void CleanCache()
        {
            // Keys are collected first because CleanView removes entries, and removing from the
            // dictionary inside its own foreach would throw.
            List<EgoScreen> tempList = new List<EgoScreen>();
            foreach (var item in _cacheViews)
            {
                EgoScreen ui = item.Key;
                View view = item.Value;
                //已经关闭掉了
                if (view != null && !view.IsOpen)
                {
                    tempList.Add(ui);
                }
            }

            foreach (var ui in tempList)
            {
                CleanView(ui);
            }
        }

        public void CleanView(EgoScreen ui)
        {
            if (!_cacheViews.ContainsKey(ui))
            {
                return;
            }

            View view = _cacheViews[ui];
            // A null entry stays in the cache; only real Views are destroyed and removed.
            if (view != null)
            {
                view.Destroy();
                _cacheViews.Remove(ui);
            }
        }

        protected View GetView(EgoScreen ui)
        {
            View view = null;
            if (_cacheViews.ContainsKey(ui))
            {
                view = _cacheViews[ui];
            }

            return view;
        }

        protected View GetOrCreateView(EgoScreen ui)
        {
            View view = null;
            if (_cacheViews.ContainsKey(ui))
            {
                view = _cacheViews[ui];
            }
            else
            {
                view = new View();
                _cacheViews[ui] = view;
            }

            // Bind runs on every request, including cached Views, so the screen is initialised
            // against this View again each time.
            view.Bind(ui);
            return view;
        }
    }
}
