/*
 * Makes a Unity object recyclable: Destroy deactivates it instead of destroying it, and Unity's
 * OnEnable and OnDisable callbacks raise enableEvent and disableEvent so a pool can track each
 * change.
 */
using System;
using UnityEngine;

namespace PrineBex
{
    //可回收Unity物体
    public class PoolGameObject : MonoBehaviour
    {
        //启用事件 一般启用和失活的时候用这个做回收
        public event Action<PoolGameObject> enableEvent;

        //失活事件 一般手动调用Destroy作为物体的回收
        public event Action<PoolGameObject> disableEvent;
        
        /// <summary>
        /// 回收自身
        /// </summary>
        public virtual void Destroy()
        {
            // Deactivating makes Unity call OnDisable, which raises disableEvent.
            gameObject.SetActive(false);
        }

        protected virtual void OnEnable()
        {
            enableEvent?.Invoke(this);
        }

        protected virtual void OnDisable()
        {
            disableEvent?.Invoke(this);
        }
    }
}
