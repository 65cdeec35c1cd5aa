/*
 * Defines the loader factory interface and a default engine. The default engine creates a
 * Resources-based UILoader or a SceneLoader, then starts it before returning it, so callers get a
 * loader that is already running and can attach progress and finish handling.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineBex
{
    public abstract class BaseLoaderEngine
    {
        public abstract IGameObjectLoader LoadUI(string path);
        public abstract BaseLoader LoadScene(string sceneName, LoadSceneMode loadSceneMode = LoadSceneMode.Single);
    }

    public class LoaderEngine : BaseLoaderEngine
    {
        public override IGameObjectLoader LoadUI(string path)
        {
            var loader = new UILoader(path);
            // Started before being returned; the caller never needs to call Start itself.
            loader.Start();
            return loader;
        }

        public override BaseLoader LoadScene(string sceneName, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
        {
            var loader = new SceneLoader(sceneName, loadSceneMode);
            loader.Start();
            return loader;
        }
    }
}
