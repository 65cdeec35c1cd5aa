/*
 * A UI loader whose GameObject comes from a caller-supplied async delegate. Starting awaits the
 * delegate with the stored path, keeps the result as the asset, and signals completion. No
 * progress is reported along the way.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// 自定义UI加载器，需自行设置加载方式
    /// </summary>
    public class CustomUILoader : BaseLoader, IGameObjectLoader
    {
        private Func<string, Task<GameObject>> _startHandle;
        private string _path;
        private GameObject _asset;

        public CustomUILoader(string path, Func<string, Task<GameObject>> handle)
        {
            _path = path;
            _startHandle = handle;
        }

        protected override async void OnStartImplement()
        {
            // Whatever the task returns, including null, becomes Asset, and completion is
            // signalled anyway.
            _asset = await _startHandle(_path);
            FinishCallBack();
        }

        public string Path
        {
            get { return _path; }
        }
        /// <summary>
        /// Null until the delegate's task has completed.
        /// </summary>
        public GameObject Asset
        {
            get { return _asset; }
        }
    }
}
