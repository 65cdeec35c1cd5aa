/*
 * Central application state object that raises named events for memory warnings, application
 * pause, focus and quit, and game pause and resume. It maps game speed to Time.timeScale and the
 * screen and background options to Unity's Application and Screen settings. Pause state is kept
 * here, so PauseGame and ResumeGame must be used in pairs to get the earlier speed back.
 */
using UnityEngine;

namespace PrineBex
{
    public class GameCenter : EventDispatcher
    {
        private float _mGameSpeedBeforePause = 1;
        private bool _isGamePause = false;

        public static GameCenter Create()
        {
            return new GameCenter();
        }

        public GameCenter()
        {
            // Settings are applied at construction, so Visitor.Settings must already be loaded by
            // then.
            Init();
            Application.lowMemory += LowMemoryHandle;
        }

        private void Init()
        {
            GameSetting setting = Visitor.Settings.gameSetting;
            RunInBackground = setting.runInBackground;
            NeverSleep = setting.neverSleep;
        }

        private void LowMemoryHandle()
        {
            Debug.Log("内存不足，正在清理内存...");
            // The event goes out before UnloadUnusedAssets, so listeners can drop their references
            // first and let the unload reclaim them.
            DispatchEvent("LOW_MEMORY");
            Resources.UnloadUnusedAssets();
            Debug.Log("清理内存完毕.");
        }

        internal void Internal_OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                DispatchEvent("APPLICATION_PAUSE");
            }
            else
            {
                DispatchEvent("APPLICATION_RESUME");
            }
        }

        internal void Internal_OnApplicationFocus(bool hasFocus)
        {
            if (hasFocus)
            {
                DispatchEvent("APPLICATION_FOCUS");
            }
            else
            {
                DispatchEvent("APPLICATION_LOST_FOCUS");
            }
        }

        internal void Internal_OnApplicationQuit()
        {
            DispatchEvent("APPLICATION_Quit");
        }
        public void PauseGame()
        {
            // The guard keeps a second pause from saving 0 as the earlier speed. For example, a
            // speed of 1.5 is saved once, and ResumeGame brings back 1.5 instead of 0.
            if (_isGamePause)
            {
                return;
            }
            _isGamePause = true;
            _mGameSpeedBeforePause = GameSpeed;
            GameSpeed = 0.0f;
            DispatchEvent("GAME_PAUSE");
        }

        public void ResumeGame()
        {
            if (_isGamePause == false)
            {
                return;
            }
            _isGamePause = false;
            GameSpeed = _mGameSpeedBeforePause;
            DispatchEvent("GAME_RESUME");
        }

        public void ResetGameSpeed()
        {
            // Does not clear the pause flag. Called while paused, it sets the speed to 1,
            // IsGamePause stays true, and a later ResumeGame still restores the saved speed.
            if (GameSpeed == 1)
            {
                return;
            }
            GameSpeed = 1.0f;
        }

        /// <summary>
        /// 退出游戏或退出应用
        /// </summary>
        public void Quit()
        {
            Application.Quit();
        }
        /// <summary>手机返回按键处理</summary>
        public bool UIBack()
        {
            // The top window takes the back action before the current view. The method returns
            // false only when neither exists, telling the caller that nothing handled it.
            if (Visitor.Window.TopWindow != null)
            {
                Visitor.Window.TopWindow.Internal_Back();
                return true;
            }

            if (Visitor.View.CurrentView != null)
            {
                Visitor.View.CurrentView.Internal_Back();
                return true;
            }

            return false;
        }

        #region 游戏速率控制接口
        /// <summary>游戏速率,GameSpeed=0时游戏即为暂停状态</summary>
        public float GameSpeed
        {
            get
            {
                return Time.timeScale;
            }
            set
            {
                Time.timeScale = value;
            }
        }

        public bool IsGamePause => _isGamePause;
        #endregion

        #region 游戏设置相关
        /// <summary>运行APP是否切换到后台继续运行</summary>
        public bool RunInBackground
        {
            get
            {
                return Application.runInBackground;
            }
            set
            {
                Application.runInBackground = value;
            }
        }

        /// <summary>运行APP是否保存持续唤起，不自动息屏幕</summary>
        public bool NeverSleep
        {
            get
            {
                return Screen.sleepTimeout == SleepTimeout.NeverSleep;
            }
            set
            {
                // Setting false hands the timeout back to the system setting rather than to a
                // fixed delay.
                Screen.sleepTimeout = value ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
            }
        }
        #endregion
    }
}
