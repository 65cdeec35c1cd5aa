using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObvaLor.UserLogin
{
    /// <summary>
    /// 登录系统的窗口管理：注册、打开、关闭窗口，暗幕显示在最上层窗口下方
    /// </summary>
    public static class ALGUIControl
    {
        public class ScreenCacheCfg
        {
            /// <summary>
            /// Resources 下的预制体名
            /// </summary>
            public string resourceName;

            /// <summary>
            /// 窗口名
            /// </summary>
            public string screenName;
        }

        /// <summary>
        /// 窗口打开或关闭时调用
        /// </summary>
        public static event Action On_WindowChangeHandle;

        private static readonly Dictionary<string, ScreenCacheCfg> _screenCfgs = new Dictionary<string, ScreenCacheCfg>();
        private static readonly List<ALWindow> _showWindows = new List<ALWindow>();
        private static Transform _windowLayer;
        private static ALDarkModal _darkModal;

        public static void RegisterWindow(ScreenCacheCfg cfg)
        {
            // Registering the same screen name again replaces the earlier config.
            _screenCfgs[cfg.screenName] = cfg;
        }

        /// <summary>
        /// 设置窗口层，暗幕在窗口层中
        /// </summary>
        public static void Internal_Init(Transform windowLayer)
        {
            _windowLayer = windowLayer;
            // Inactive children are searched too, so a hidden dark modal is still found.
            _darkModal = windowLayer.GetComponentInChildren<ALDarkModal>(true);
            // Windows opened under an earlier layer are forgotten, not destroyed.
            _showWindows.Clear();
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        /// <param name="screenName">窗口名</param>
        /// <param name="closeCurrent">是否先关闭最上层的窗口</param>
        /// <param name="args">传给窗口 OnShowIng 的参数</param>
        public static void OpenWindow(string screenName, bool closeCurrent = false, params object[] args)
        {
            if (closeCurrent && _showWindows.Count > 0)
            {
                // The top window is closed before the new window is added, so the new window is
                // never the one closed.
                CloseWindow(_showWindows[_showWindows.Count - 1]);
            }
            // An unregistered name throws KeyNotFoundException.
            ScreenCacheCfg cfg = _screenCfgs[screenName];
            ALWindow window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(cfg.resourceName), _windowLayer).GetComponent<ALWindow>();
            // The name is set before the window is listed and shown, so IsWindowShow already finds
            // it during Internal_Show.
            window.ScreenName = screenName;
            _showWindows.Add(window);
            window.Internal_Show(args);
            UpdateDarkModal();
            On_WindowChangeHandle?.Invoke();
        }

        /// <summary>
        /// 关闭窗口，先移出列表再通知窗口，窗口可以在 OnClosed 中打开其他窗口
        /// </summary>
        public static void CloseWindow(ALWindow window)
        {
            // Closing a window that is not in the list does nothing, so a second close has no
            // effect.
            if (!_showWindows.Remove(window))
            {
                return;
            }
            // Unity destroys at the end of the frame, so Internal_Closed still runs on a live
            // object.
            UnityEngine.Object.Destroy(window.gameObject);
            window.Internal_Closed();
            UpdateDarkModal();
            On_WindowChangeHandle?.Invoke();
        }

        public static bool IsWindowShow(string screenName)
        {
            return _showWindows.Exists(window => window.ScreenName == screenName);
        }

        private static void UpdateDarkModal()
        {
            if (_showWindows.Count > 0)
            {
                // The modal is placed under the window opened last.
                _darkModal.Show(_showWindows[_showWindows.Count - 1]);
            }
            else
            {
                _darkModal.Close();
            }
        }
    }
}
