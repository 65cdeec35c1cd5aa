/*
 * Pools plain GameObjects. Each spawned object gets a PoolGameObject component, and the object is
 * despawned when that component raises disableEvent.
 */
using UnityEngine;
namespace PrineBex
{
    public class GameObjectPool : UnityObjectPool<GameObject>
    {
        public GameObjectPool(GameObject prefab) : base(prefab)
        {
        }

        public GameObjectPool(GameObject prefab, Transform parent = null) : base(prefab, parent)
        {
        }

        protected override void OnObjectSpawned(GameObject com)
        {
            base.OnObjectSpawned(com);
            PoolGameObject poolGo = com.GetComponent<PoolGameObject>();
            if (poolGo == null)
            {
                poolGo = com.AddComponent<PoolGameObject>();
            }
            if (poolGo != null)
            {
                // Each spawn subscribes once and each despawn unsubscribes, so handlers do not
                // pile up when an object is reused.
                poolGo.disableEvent += OnRecycle;
            }
            com.SetActive(true);
        }

        void OnRecycle(PoolGameObject com)
        {
            Despawn(com.gameObject);
        }

        protected override void OnObjectDeSpawned(GameObject com)
        {
            base.OnObjectDeSpawned(com);
            // The pool has already removed the object from its active list at this point, so if
            // disableEvent fires here, the resulting Despawn returns false and changes nothing.
            com.SetActive(false);
            PoolGameObject poolGo = com.GetComponent<PoolGameObject>();
            if (poolGo != null)
            {
                poolGo.disableEvent -= OnRecycle;
            }
        }
    }
}
