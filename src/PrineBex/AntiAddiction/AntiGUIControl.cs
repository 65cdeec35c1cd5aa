using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 防沉迷窗口管理：窗口预制体从 Resources 加载到窗口层，后打开的在上面
    /// </summary>
    public static class AntiGUIControl
    {
        /// <summary>
        /// 窗口打开或关闭时触发
        /// </summary>
        public static event Action On_WindowChangeHandle;

        private static Transform _windowLayer;
        /// <summary>
        /// Ordered bottom to top, so the last entry is the topmost window. Names stay unique
        /// because OpenWindow reuses an existing entry.
        /// </summary>
        private static readonly List<AntiWindow> _windows = new List<AntiWindow>();

        /// <summary>
        /// 最上层窗口名，没有窗口时为空
        /// </summary>
        public static string CurrentWindowName => _windows.Count > 0 ? _windows[_windows.Count - 1].WindowName : null;

        public static void Internal_Init(Transform windowLayer)
        {
            _windowLayer = windowLayer;
            // Only forgets the listed windows; their objects are not destroyed here.
            _windows.Clear();
        }

        /// <summary>
        /// 打开窗口，已打开的移到最上层并重新显示
        /// </summary>
        public static void OpenWindow(string windowName, params object[] args)
        {
            AntiWindow window = GetWindow(windowName);
            if (window == null)
            {
                // The window name doubles as the prefab path under Resources, so a missing prefab
                // makes Instantiate fail.
                GameObject go = Object.Instantiate(Resources.Load<GameObject>(windowName), _windowLayer);
                window = go.GetComponent<AntiWindow>();
                window.WindowName = windowName;
            }
            else
            {
                _windows.Remove(window);
            }

            _windows.Add(window);
            window.transform.SetAsLastSibling();
            // Runs on every open, so a reopened window gets OnShowIng again with the new args.
            window.Internal_Show(args);
            On_WindowChangeHandle?.Invoke();
        }

        public static bool IsWindowShow(string windowName)
        {
            return GetWindow(windowName) != null;
        }

        public static void CloseWindow(AntiWindow window)
        {
            // Removal is immediate while Destroy finishes later in the frame, so IsWindowShow
            // turns false at once. Closing an unlisted window does nothing and raises no event.
            if (!_windows.Remove(window)) return;
            Object.Destroy(window.gameObject);
            On_WindowChangeHandle?.Invoke();
        }

        private static AntiWindow GetWindow(string windowName)
        {
            return _windows.Find(w => w.WindowName == windowName);
        }
    }
}
