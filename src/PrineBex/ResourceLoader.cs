/*
 * Loads one asset of type T from Resources on a coroutine run by Visitor.Driver. While loading it
 * reports progress each frame, and at the end it stores the finished request and signals
 * completion. Disposing stops the coroutine if it is still running, and the asset can be read only
 * after completion.
 */
using System;
using System.Collections;
using UnityEngine;

namespace PrineBex
{
    public class ResourceLoader<T> : BaseLoader where T : UnityEngine.Object
    {
        private string _path;
        private Coroutine _cacheCor;
        private ResourceRequest _resourceRequest;

        public ResourceLoader(string path)
        {
            _path = path;
        }


        protected override void OnStartImplement()
        {
            // The handle is kept so OnDisposeHandle can stop the load early.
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
            var request = Resources.LoadAsync<T>(_path);
            // Progress is reported once per frame until the request completes; the final value is
            // not reported here.
            while (!request.isDone)
            {
                ProgressCallBack(request.progress);
                yield return null;
            }

            yield return request;
            // Stored only after completion, so RawAsset and Asset stay null for the whole load.
            _resourceRequest = request;
            FinishCallBack();
        }


        public UnityEngine.Object RawAsset
        {
            get
            {
                if (_resourceRequest == null)
                    return null;
                return _resourceRequest.asset;
            }
        }

        public T Asset
        {
            get
            {
                UnityEngine.Object rawAsset = RawAsset;
                if (rawAsset == null)
                    return null;
                // LoadAsync<T> asks for type T, so the stored asset is cast straight back to T.
                return (T) rawAsset;
            }
        }
    }
}
