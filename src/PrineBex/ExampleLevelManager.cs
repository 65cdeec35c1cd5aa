using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineBex
{
    public class ExampleLevelManager : BaseLevelManager
    {
        private BaseLoader _loader;

        protected override void OnLoadHandle(string sceneName, object levelParam = null)
        {
            // 开启渐变
            Visitor.CameraFade.LightToDark(0.1f, () => { BeginLoad(sceneName); });
        }

        #region 关卡载入

        /// <summary>
        /// 开始加载
        /// </summary>
        private void BeginLoad(string sceneName)
        {
            StartLoading();

            // An earlier loader still running is stopped and unhooked first, so its late COMPLETE
            // or FAIL cannot switch views over the new scene.
            if (_loader != null) {
                DisposeLoader();
            }

            _loader = Visitor.Loader.LoadScene(sceneName, LoadSceneMode.Single);
            _loader.AddListener("COMPLETE", OnLoadComplete);
            _loader.AddListener<string>("FAIL", OnLoadFail);
        }


        protected override void OnBackToMenu()
        {
            // Unlike a level load, this fades back to light at once without waiting for the
            // "Empty" scene to finish loading. A level loader still running is stopped and
            // unhooked, so its late COMPLETE cannot switch to the game view over the menu.
            DisposeLoader();
            Visitor.CameraFade.DarkToLight(0.5f);
            Visitor.Loader.LoadScene("Empty", LoadSceneMode.Single);
            Visitor.View.ChangeView(ExampleUIMenuView.Instance);
        }
        #endregion


        #region Link UI

        private void StartLoading()
        {
            Visitor.View.ChangeView(ExampleLoadingView.Instance);
        }


        #endregion


        #region Handles

        private void OnLoadComplete()
        {
            // The screen stays dark until loading completes; on FAIL it is only logged and the
            // screen is never faded back.
            Visitor.CameraFade.DarkToLight(0.5f);
            Visitor.View.ChangeView(ExampleGameView.Instance);
        }

        private void OnLoadFail(string reason)
        {
            Debug.LogError("关卡加载错误：" + reason);
        }

        #endregion

        #region Memory

        /// <summary>
        /// 删除上一个载入对象
        /// </summary>
        private void DisposeLoader()
        {
            if (_loader != null)
            {
                _loader.Stop();
                _loader.RemoveAllEvent();
            }
        }

        #endregion
    }
}
