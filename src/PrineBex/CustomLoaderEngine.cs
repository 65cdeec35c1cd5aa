/*
 * An engine that sends loads through delegates supplied by the caller instead of built-in Unity
 * loading. Each loader it creates gets the same delegate pair, and the engine starts the loader
 * before returning it. UI loads finish when the delegate's task yields a GameObject. Scene loads
 * first await the delegate and then continue with the normal SceneLoader scene load.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineBex
{
    /// <summary>
    /// 自定义资源加载引擎
    /// </summary>
    public class CustomLoaderEngine : BaseLoaderEngine
    {
        private Func<string, Task<GameObject>> _uiStartHandle;
        private Func<string, Task> _sceneStartHandle;
        /// <summary>
        /// The UI delegate receives the requested path; the scene delegate receives the scene name.
        /// </summary>
        public CustomLoaderEngine(Func<string, Task<GameObject>> uiHandle, Func<string, Task> sceneHandle)
        {
            _uiStartHandle = uiHandle;
            _sceneStartHandle = sceneHandle;
        }

        public override IGameObjectLoader LoadUI(string path)
        {
            var loader = new CustomUILoader(path, _uiStartHandle);
            loader.Start();
            return loader;
        }

        public override BaseLoader LoadScene(string sceneName, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            // The load mode is passed on to the SceneLoader base, which uses it after the delegate
            // completes.
            var loader = new CustomSceneLoader(sceneName, _sceneStartHandle, loadSceneMode);
            loader.Start();
            return loader;
        }
    }
}
