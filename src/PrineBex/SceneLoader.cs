/*
 * Loads a scene with SceneManager.LoadSceneAsync on a coroutine run by Visitor.Driver. It reports
 * progress each frame until the load is done, and then signals completion. Its fields are
 * protected so that subclasses such as CustomSceneLoader can start the same load after their own
 * step.
 */
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineBex
{
    public class SceneLoader : BaseLoader
    {
        protected string _sceneName;
        protected LoadSceneMode _loadMode;
        /// <summary>
        /// Kept so that disposing the loader can stop a load still in progress.
        /// </summary>
        protected Coroutine _cacheCor;

        public SceneLoader(string sceneName, LoadSceneMode loadMode = LoadSceneMode.Single)
        {
            _sceneName = sceneName;
            _loadMode = loadMode;
        }

        protected override void OnStartImplement()
        {
            _cacheCor = Visitor.Driver.StartOneCoroutine(Load());
        }

        protected override void OnDisposeHandle()
        {
            base.OnDisposeHandle();
            if (_cacheCor != null)
            {
                Visitor.Driver.StopOneCoroutine(_cacheCor);
            }

            _cacheCor = null;
        }

        private IEnumerator Load()
        {
            var asyncOperation = SceneManager.LoadSceneAsync(_sceneName, _loadMode);
            // LoadSceneAsync progress is in the 0 to 1 range, and completion comes from isDone
            // rather than from progress reaching 1.
            while (!asyncOperation.isDone)
            {
                ProgressCallBack(asyncOperation.progress);
                yield return null;
            }

            yield return asyncOperation;
            FinishCallBack();
        }
    }
}
