/*
 * Generic pool that tracks active objects in a list, idle objects in a FIFO queue, and optional
 * string keys for active objects. Spawn reuses the oldest idle object or asks the subclass to
 * CreateInstance, then runs OnObjectSpawned and the OnObjectSpawn event. Despawn moves an active
 * object back to the queue, or destroys it, and drops its keys. Subclasses supply creation and
 * destruction and may hook spawn and despawn.
 */
using System;
using System.Collections.Generic;
namespace PrineBex
{

    public abstract class TemplatePool<T>
    {
        List<T> _activeObjects;
        Queue<T> _despawnedObjects;
        /// <summary>
        /// CleanObjectState removes an object's keys whenever that object is despawned or
        /// destroyed, so a key points only at an active object.
        /// </summary>
        Dictionary<string, T> _keyObjects;

        // 事件
        public delegate void SpawnEvent(T target, TemplatePool<T> sender);
        public event SpawnEvent OnObjectSpawn;
        public delegate void DespawnEvent(T target, TemplatePool<T> sender);
        public event DespawnEvent OnObjectDeSpawn;

        // 抽象接口函数
        protected abstract T CreateInstance();
        protected abstract void DestroyInstance(T com);

        public TemplatePool()
        {
            _activeObjects = new List<T>();
            _despawnedObjects = new Queue<T>();
            _keyObjects = new Dictionary<string, T>();
        }

        public T Spawn(string key)
        {
            T val = default(T);
            if (_keyObjects.ContainsKey(key))
            {
                val = _keyObjects[key];
            }
            // A missing key, or a key mapped to null, spawns a new object and maps the key to it.
            if (val == null)
            {
                val = Spawn();
                if (!_keyObjects.ContainsKey(key))
                {
                    _keyObjects.Add(key, val);
                }
                else
                {
                    _keyObjects[key] = val;
                }
            }
            return val;
        }

        public T Spawn()
        {
            T val = default(T);
            if (_despawnedObjects.Count == 0)
            {
                val = CreateInstance();
            }
            else
            {
                // Null entries are skipped: a queue of [null, A] yields A, and a queue of only
                // nulls falls back to CreateInstance.
                while ((val == null) && _despawnedObjects.Count > 0)
                {
                    val = _despawnedObjects.Dequeue();
                }
                if (val == null)
                { 
                    val = CreateInstance();
                }
            }
            if (!_activeObjects.Contains(val))
            {
                _activeObjects.Add(val);
            }
            // The subclass hook runs before external OnObjectSpawn listeners.
            OnObjectSpawned(val);
            if (OnObjectSpawn != null)
            {
                OnObjectSpawn(val, this);
            }
            return val;
        }
         
     
        public bool Despawn(string key)
        {
            // Returns false when the key is unknown or its object is no longer active.
            return (_keyObjects.ContainsKey(key)) && Despawn(_keyObjects[key]);
        }


        public void CleanKeyObject(string key)
        {
            if (_keyObjects.ContainsKey(key))
            {
                _keyObjects.Remove(key);
            }
        }

        public bool Despawn(T target)
        {
            return Despawn(target, false);
        }
        public bool Despawn(T target, bool destroy)
        {
            return Internal_Despawn(target, destroy, true);
        }


        public bool DespawnAllActiveObjects()
        {
            return DespawnAllActiveObjects(false);
        }

        public bool DespawnAllActiveObjects(bool destroy)
        {
            CleanNullObject();
            // Each successful despawn removes index 0, so the loop ends; a failed despawn stops it
            // and returns false with the rest still active.
            while (_activeObjects.Count != 0)
            {
                if (!Internal_Despawn(_activeObjects[0], destroy, false))
                {
                    return false;
                }
            } 
            return true;
        }

        /// <summary>
        /// 对象池内保留对象数量，并销毁多余对象
        /// </summary>
        /// <param name="limitCount"></param>
        public bool ReleaseWithLimitCount(int limitCount)
        {
            if (limitCount > 0)
            {
                // Keeps limitCount idle objects and destroys the oldest extras: 5 idle with a
                // limit of 2 destroys 3 and returns true. A limit of 0 or less destroys nothing,
                // so use Release to empty the queue.
                int dCount = DeactiveCount - limitCount;
                if (dCount <= 0)
                {
                    return false;
                }
                for (int i = 0; i < dCount; i++)
                {
                    var obj = _despawnedObjects.Dequeue();
                    DestroyObject(obj);
                }
                return true;
            }
            return false; 
        }


        public void Release()
        {
            Internal_DestroyDeactiveObjects();
        }
         

        public bool Contains(T target)
        {
            return _activeObjects.Contains(target) || _despawnedObjects.Contains(target);
        }
        public bool ContainsKey(string key)
        {
            return _keyObjects.ContainsKey(key);
        }
        public bool ContainsActive(T target)
        {
            return _activeObjects.Contains(target);
        }
        public bool ContainsInactive(T target)
        {
            return _despawnedObjects.Contains(target);
        }

        public List<T> ActiveObjects
        {
            // Returns the live list, so changing it bypasses the spawn and despawn bookkeeping.
            get { return this._activeObjects; }
        }
        public int TotalCount
        {
            get { return this.ActiveCount + this.DeactiveCount; }
        }
        public int ActiveCount
        {
            get { return this._activeObjects.Count; }
        }
        public int DeactiveCount
        {
            get { return this._despawnedObjects.Count; }
        }

        void CleanNullObject()
        {
            // For an unconstrained T this compares references, so it removes only entries that are
            // literally null.
            _activeObjects.RemoveAll(t =>
            {
                return t == null;
            });
        }
        /// <summary>
        /// 销毁未使用的对象
        /// </summary>
        private void Internal_DestroyDeactiveObjects()
        {
            while (_despawnedObjects.Count != 0)
            {
                T obj = _despawnedObjects.Dequeue();
                DestroyObject(obj);
            }
        }

        private void DestroyObject(T target)
        {
            CleanObjectState(target);
            DestroyInstance(target);
        }

        private bool Internal_Despawn(T target, bool destroy, bool nullcheck)
        {
            if (nullcheck)
            {
                CleanNullObject();
            }
            // Remove fails for an object that is idle or unknown, so despawning twice returns
            // false the second time.
            if (_activeObjects.Remove(target))
            {
                // Despawn runs in the reverse order of spawn: external listeners first, then the
                // subclass hook.
                if (OnObjectDeSpawn != null)
                {
                    OnObjectDeSpawn(target, this);
                }
                if (destroy)
                {
                    // The destroy path skips OnObjectDeSpawned and never enters the queue, so the
                    // object leaves the pool entirely.
                    DestroyObject(target);
                }
                else
                {
                    CleanObjectState(target);
                    OnObjectDeSpawned(target);
                    _despawnedObjects.Enqueue(target);
                }
                return true;
            }
            return false;
        }

        void CleanObjectState(T com)
        {
            // Keys are collected first because removing from a Dictionary during foreach throws.
            List<string> ks = new List<string>();
            foreach (var kv in _keyObjects)
            {
                if (kv.Value.Equals(com))
                {
                    ks.Add(kv.Key);
                }
            }
            foreach (var k in ks)
            {
                _keyObjects.Remove(k);
            }
        }

        protected virtual void OnObjectSpawned(T com)
        {
        }

        protected virtual void OnObjectDeSpawned(T com)
        {
        }

    }
}
