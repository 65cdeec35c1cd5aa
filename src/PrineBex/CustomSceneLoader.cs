/*
 * A scene loader that awaits a caller-supplied task on the scene name before running the base
 * SceneLoader start. Only once that task completes does the base start its coroutine, which
 * reports progress and then finishes.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineBex
{
    /// <summary>
    /// 自定义Scene加载器，需自行设置场景加载方式
    /// </summary>
    public class CustomSceneLoader : SceneLoader
    {
        private Func<string, Task> _startHandle;
        public CustomSceneLoader(string sceneName, Func<string, Task> startHandle, LoadSceneMode loadMode = LoadSceneMode.Single) : base(sceneName, loadMode)
        {
            _startHandle = startHandle;
        }
        protected override async void OnStartImplement()
        {
            // Nothing is loaded by SceneManager until this task completes; base.OnStartImplement
            // then begins the normal LoadSceneAsync coroutine.
            await _startHandle(_sceneName);
            base.OnStartImplement();
        }
    }
}
