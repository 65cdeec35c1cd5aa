/*
 * Creates EgoLogic instances and connects them to prefabs loaded through Visitor.Loader,
 * optionally instantiating the asset under a parent. Loading may finish after the call returns, so
 * the returned logic can still be waiting for SetPrefab and SetAsset. Multiton and Singleton keep
 * one live instance per key in _logicDic and recreate it once the cached instance has been
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrineBex
{
    public class LogicManager
    {
        Dictionary<string, EgoLogic> _logicDic = new Dictionary<string, EgoLogic>();

        public T Instantiate<T>(string path, Transform parent = null) where T : EgoLogic
        {
            return Instance<T>(path, true, parent);
        }

        /// <summary>
        /// 获取非管理的实体
        /// 使用Instantiate方法创建的实例
        /// 使用.Destroy()进行销毁
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Instance<T>() where T : EgoLogic
        {
            // T needs a public parameterless constructor; Ready runs before any prefab or asset is
            // attached.
            T logic = System.Activator.CreateInstance<T>();
            logic.Ready();
            return logic;
        }
        public T Instance<T>(GameObject go) where T : EgoLogic
        {
            T logic = Instance<T>();
            logic.SetAsset(go);
            return logic;
        }

        public T Instance<T>(string path, bool instantiate = false,
            Transform parent = null) where T : EgoLogic
        {
            T logic = Instance<T>();
            LoadAsset(path, logic, instantiate, parent);
            return logic;
        }

        public T Multiton<T>(string key, string path, bool instantiate = false,
            Transform parent = null) where T : EgoLogic
        {
            T logic = null;
            if (_logicDic.ContainsKey(key))
            {
                // If the key is stored with a different logic type, this cast throws
                // InvalidCastException.
                logic = (T)_logicDic[key];
                if (logic.IsDistroyed)
                {//被销毁的logic需要重新实例化并替换
                    logic = null;
                }
            }
            if (logic == null)
            {
                logic = Instance<T>(path, instantiate, parent);
                _logicDic[key] = logic;
            }
            return logic;
        }

        public T Singleton<T>(string path, bool instantiate = false,
            Transform parent = null) where T : EgoLogic
        {
            // The key is the type's short name plus the path: DarkModal with "UI/Modal" gives
            // "DarkModal_UI/Modal". Types with the same name in other namespaces share a key.
            string key = typeof(T).Name + "_" + path;
            return Multiton<T>(key, path, instantiate, parent);
        }

        public void LoadAsset(string path, EgoLogic logic, bool instantiate = false,
            Transform parent = null)
        {
            IGameObjectLoader loader = Visitor.Loader.LoadUI(path);
            // A finished loader is handled synchronously, so the logic has its prefab, and its
            // asset if one was requested, before Instance returns.
            if (loader.IsComplete)
            {
                AssetPrefabLoaded(logic, loader.Asset, instantiate, parent);
            }
            else
            {
                new EventProcess((EventDispatcher)loader, "COMPLETE", delegate ()
                {
                    AssetPrefabLoaded(logic, loader.Asset, instantiate, parent);
                });
            }
        }

        void AssetPrefabLoaded(EgoLogic logic, GameObject prefab, bool instantiate = false,
            Transform parent = null)
        {
            // SetPrefab raises UI_LOAD_COMPLETE before the instance exists, so listeners on that
            // event see a prefab but no asset.
            logic.SetPrefab(prefab);
            if (instantiate)
            {
                CreateAsset(logic, prefab, parent);
            }
        }

        public void CreateAsset(EgoLogic logic, GameObject asset,
            Transform parent = null)
        {
            // Instantiates the copy under the parent, then binds and initializes it through
            // SetAsset.
            GameObject goAsset = GameObject.Instantiate(asset, parent);
            logic.SetAsset(goAsset);
        }



        /// <summary>
        /// 绑定logic和Asset
        /// 需要用户自己实现将prefab对象实例化成功后通过此方法绑定
        /// </summary>
        public void BindAsset(EgoLogic logic, GameObject asset)
        {
            logic.SetAsset(asset);
        }
    }
}
