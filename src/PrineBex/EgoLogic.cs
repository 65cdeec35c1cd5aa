/*
 * Logic object that is paired first with a loaded prefab and then with an instantiated GameObject,
 * raising lifecycle hooks and events along the way. SetPrefab stores the prefab and raises
 * UI_LOAD_COMPLETE. SetAsset binds the instance, runs the creation hooks in a fixed order and then
 * replays calls that were made too early. SetActive and SetParent calls issued before
 * initialization finishes are stored in a key cache and replayed once by DispatchComplete, so
 * callers may use a logic before its asset exists. Destroy frees the asset and clears listeners,
 * and any asset that arrives later destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PrineBex
{
    /// <summary>
    /// Ego系统基础单元
    /// 为所有逻辑功能系统类 预留基础属性和接口
    /// 主要包括：
    /// 设置预制体对象; 
    /// 链接实例对象;
    /// </summary>
    public class EgoLogic : EventDispatcher
    {
        /// <summary>
        /// True only between ActiveDisplay and DeactiveDisplay; it guards the display hooks so each
        /// one fires once per change.
        /// </summary>
        bool _activated;

        bool _isPrefabComplete;
        bool _isCreateComplete;
        /// <summary>
        /// Set after OnInitialize returns; until then SetActive and SetParent are deferred into
        /// _caches.
        /// </summary>
        bool _isInitComplete;

        bool _isDistroyed;

        GameObject _asset;
        GameObject _prefab;


        /// <summary>
        /// Holds deferred calls under the keys _Active_, _Parent_ and _WorldPositionStays_, with
        /// the values stored as objects.
        /// </summary>
        Dictionary<string, object> _caches = new Dictionary<string, object>();
        public void PushCache(string key, object value)
        {
            // A duplicate key overwrites instead of throwing, so the last deferred call wins:
            // SetActive(true) then SetActive(false) before init applies only false.
            if (_caches.ContainsKey(key))
            {
                _caches[key] = value;
                return;
            }
            _caches.Add(key, value);
        }

        public bool HasCache(string key)
        {
            return _caches.ContainsKey(key);
        }

        public void AutoGetCache<T>(string key, Action<T> handle)
        {
            // The entry is removed before the handler runs, so each cached value is replayed at
            // most once. A stored value of another type throws InvalidCastException on the cast.
            if (_caches.ContainsKey(key))
            {
                T value = (T)_caches[key];
                _caches.Remove(key);
                if (handle != null)
                {
                    handle(value);
                }
            }
        }

        #region Public


        /// <summary>
        /// 设置Asset，实例化实物成功后；
        /// ps:只能被系统自动调用
        /// 由系统设置状态
        /// </summary>
        public void SetAsset(GameObject asset)
        {
            if (asset == null)
            {
                Debug.LogError("资源为空");
            }
            // A logic destroyed while its asset was loading stays dead; the late asset is destroyed
            // instead of bound, so no orphan stays in the scene.
            if (_isDistroyed)
            {
                GameObject.Destroy(asset);
                return;
            }
            // The prefab reference is dropped once an instance is bound, so Prefab reads null
            // afterwards.
            _prefab = null;
            _asset = asset;

            // Hook order is OnAssetComplete, OnBindAsset, OnCreationComplete, then OnInitialize.
            // SetActive or SetParent calls inside these hooks are still cached, because
            // _isInitComplete is set only after them.
            _isCreateComplete = true;
            OnAssetComplete();

            OnBindAsset(asset);

            OnCreationComplete();
            OnInitialize();
            _isInitComplete = true;

            DispatchComplete();
        }


        public void Ready()
        {
            OnReady();
        }
        public void SetPrefab(GameObject prefab)
        {
            _prefab = prefab;
            _isPrefabComplete = true;
            // ComponentPool waits for this event before instantiating the assets of instances
            // whose prefab loaded late.
            DispatchEvent("UI_LOAD_COMPLETE");
        }
        public void SetParent(Transform parent)
        {
            if (!_isInitComplete)
            {
                PushCache("_Parent_", parent);
                return;
            }
            _asset.transform.SetParent(parent);
        }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (!_isInitComplete)
            {
                PushCache("_Parent_", parent);
                PushCache("_WorldPositionStays_", worldPositionStays);
                return;
            }
            _asset.transform.SetParent(parent, worldPositionStays);
        }
        public void SetActive(bool active)
        {
            if (!_isInitComplete)
            {
                PushCache("_Active_", active);
                return;
            }
            // The check compares against _activated, not the GameObject, so a state that was
            // already reported causes no call and no event.
            if (_activated == active)
            {
                return;
            }
            _asset.SetActive(active);
            if (active)
            {
                ActiveDisplay();
            }
            else
            {
                DeactiveDisplay();
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 后去对象实例的transform
        /// </summary>
        public Transform transform
        {
            // Reads _asset directly, so it throws before SetAsset and after Destroy.
            get { return _asset.transform; }
        }
        /// <summary>
        /// 获取预制体对象实例
        /// </summary>
        public GameObject Asset
        {
            get { return _asset; }
        }

        /// <summary>
        /// 获取预制体对象
        /// </summary>
        public GameObject Prefab
        {
            get { return _prefab; }
        }
        /// <summary>
        /// 获取 是否激活显示
        /// </summary>
        public bool IsActive
        {
            get { return _activated; }
        }
        /// <summary>
        /// 获取 预制体是否已经创建
        /// </summary>
        public bool IsCreateComplete
        {
            get { return _isCreateComplete; }
        }
        /// <summary>
        /// 获取 预制体是否已经加载
        /// </summary>
        public bool IsPrefabComplete
        {
            get { return _isPrefabComplete; }
        }
        /// <summary>
        /// 获取 是否销毁
        /// </summary>
        public bool IsDistroyed
        {
            get { return _isDistroyed; }
        }

        #endregion

        #region 核心 销毁函数
        /// <summary>
        /// 销毁函数
        /// </summary>
        public void Destroy()
        {
            if (_isDistroyed)
            {
                return;
            }
            _isDistroyed = true;
            GameObject.Destroy(_asset);
            _asset = null;

            _isCreateComplete = false;
            _isPrefabComplete = false;
            _activated = false;
            // UI_DESTROY is raised before RemoveAllEvent, so listeners still hear it; OnDestroy
            // runs last.
            DispatchEvent("UI_DESTROY");
            RemoveAllEvent();
            OnDestroy();
        }
        #endregion

        #region 内部处理（尽量少用）
        private void DispatchComplete()
        {
            // Stops here if a subclass destroyed the logic during OnInitialize.
            if (_isDistroyed)
            {
                return;
            }
            // An asset that was instantiated already active counts as displayed before the cached
            // calls run. For example, if OnInitialize called SetActive(false), activation is
            // reported first and the replayed false then deactivates the asset.
            if (_asset.activeInHierarchy)
            {
                ActiveDisplay();
            }

            AutoGetCache<bool>("_Active_", delegate (bool b)
            {
                SetActive(b);
            });
            // A parent cached by the two-argument SetParent is replayed with its
            // worldPositionStays flag; otherwise the one-argument form runs.
            AutoGetCache<Transform>("_Parent_", delegate (Transform t)
            {
                if (HasCache("_WorldPositionStays_"))
                {
                    AutoGetCache<bool>("_WorldPositionStays_", delegate (bool b)
                    {
                        SetParent(t, b);
                    });
                }
                else
                {
                    SetParent(t);
                }
            });

            DispatchEvent("UI_CREATE_COMPLETE");
        }

        private void ActiveDisplay()
        {
            if (!_activated)
            {
                _activated = true;
                OnActiveDisplay();
                DispatchEvent("UI_ACTIVATE");
            }
        }

        private void DeactiveDisplay()
        {
            if (_activated)
            {
                _activated = false;
                OnDeActiveDisplay();
                DispatchEvent("UI_DEACTIVATE");
            }
        }

        #endregion

        #region 实现（可覆盖）
        protected virtual void OnReady()
        { }
        protected virtual void OnAssetComplete()
        { }
        protected virtual void OnBindAsset(GameObject asset)
        { }
        protected virtual void OnCreationComplete()
        { }
        protected virtual void OnInitialize()
        { }

        protected virtual void OnActiveDisplay()
        { }
        protected virtual void OnDeActiveDisplay()
        { }
        protected virtual void OnDestroy()
        { }
        #endregion
    }
}
