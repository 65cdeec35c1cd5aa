/*
 * Pool for Unity objects created from one prefab under an optional parent; how an object is
 * destroyed depends on its kind.
 */
using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// 对象池管理工具
    /// 自动Active 游戏物体
    /// 自动DeActive 游戏物体
    /// 自动创建预设对象
    /// 自动管理Cache对象
    /// </summary>
    public class UnityObjectPool<T> : TemplatePool<T> where T : UnityEngine.Object
    {
        GameObject _prefab;
        Transform _parent;

        public UnityObjectPool(GameObject prefab)
        {
            if (prefab == null)
            {
                Debug.LogError("prefab不能为空");
            }
            _prefab = prefab;
        }

        public UnityObjectPool(GameObject prefab, Transform parent = null) : this(prefab)
        {
            _parent = parent;
        }

        public void UpdateParent(Transform parent)
        {
            // Affects only instances created afterwards; spawned and idle objects keep their
            // current parent.
            _parent = parent;
        }

        protected override T CreateInstance()
        {
            return EgoTool.Instance<T>(_prefab, _parent);
        }

        protected override void DestroyInstance(T com)
        {
            // A pooled Component is destroyed together with its whole GameObject, so pooling a
            // Transform destroys the object it belongs to. Anything else, such as a GameObject, is
            // destroyed itself.
            if (com is Component)
            {
                GameObject.Destroy((com as Component).gameObject);
            }
            else
            {
                GameObject.Destroy(com);
            }
        }

        public Transform Parent
        {
            get { return this._parent; }
        }
        public GameObject Prefab
        {
            get { return this._prefab; }
        }

    }
}
