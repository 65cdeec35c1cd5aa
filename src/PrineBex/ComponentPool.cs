/*
 * Pools EgoComponent logics built either from a prefab path or from a prefab object, instantiating
 * their assets under one parent. Spawning subscribes to the instance's RECYCLE event, so a
 * PoolComponent that calls Recycle returns itself to the pool. Despawning hides the instance and
 * unsubscribes.
 */
using UnityEngine;
namespace PrineBex
{
    public class ComponentPool<T> : TemplatePool<T> where T : EgoComponent
    {
        string _prefabPath;
        Transform _parent;
        GameObject _prefab;

        public ComponentPool(string prefabPath, Transform parent)
        {
            _prefabPath = prefabPath;
            _parent = parent;
        } 
        
        public ComponentPool(GameObject prefab, Transform parent)
        {
            _prefab = prefab;
            _parent = parent;
        }

        protected override void OnObjectSpawned(T com)
        {
            base.OnObjectSpawned(com);
            com.AddListener<EgoComponent>("RECYCLE", OnRecycle);
            // If the asset is still loading, EgoLogic caches this call and applies it when
            // creation completes.
            com.SetActive(true);
        }

        void OnRecycle(EgoComponent com)
        {
            Despawn((T)com);
        }

        protected override void OnObjectDeSpawned(T com)
        {
            base.OnObjectDeSpawned(com);
            com.SetActive(false);
            com.RemoveListener<EgoComponent>("RECYCLE", OnRecycle);
        }

        protected override T CreateInstance()
        {
            T com = null;
            // An empty path selects the prefab-object constructor, whose asset is created at once.
            if (string.IsNullOrEmpty(_prefabPath))
            {
                com = Visitor.Logic.Instance<T>();
                Visitor.Logic.CreateAsset(com, _prefab, _parent);
            }
            else
            {
                com = Visitor.Logic.Instance<T>(_prefabPath);
                if (com.IsPrefabComplete)
                {
                    InstanceUI(com);
                }
                else
                {
                    // The asset is created only after SetPrefab raises UI_LOAD_COMPLETE, so the
                    // instance returned below can still lack an asset.
                    new EventProcess(com, "UI_LOAD_COMPLETE", delegate ()
                    {
                        InstanceUI(com);
                    });
                }
            }
            return com;
        }

        void InstanceUI(T com)
        {
            Visitor.Logic.CreateAsset(com, com.Prefab, _parent);
        }

        protected override void DestroyInstance(T com)
        {
            com.Destroy();
        }

    }
}
