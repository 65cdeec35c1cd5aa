/*
 * Maps string keys to Unity objects assigned in serialized data, and rebuilds a lookup dictionary
 * after each deserialization. Get<T> returns the stored object when it is a T, or a T component
 * from a stored GameObject, and default otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrineBex
{
    [System.Serializable]
    public class ReferenceCollectorData
    {
        public string key;
        public Object gameObject;
    }

    public class ReferenceCollectorDataComparer : IComparer<ReferenceCollectorData>
    {
        public int Compare(ReferenceCollectorData x, ReferenceCollectorData y)
        {
            // Ordinal comparison sorts by character code, so "B" comes before "a".
            return string.Compare(x.key, y.key, System.StringComparison.Ordinal);
        }
    }

    public class ReferenceCollector : MonoBehaviour, ISerializationCallbackReceiver
    {
        public List<ReferenceCollectorData> data = new List<ReferenceCollectorData>();
        private readonly Dictionary<string, Object> dict = new Dictionary<string, Object>();

        public T Get<T>(string key) where T : class
        {
            Object dictGo;
            if (!dict.TryGetValue(key, out dictGo))
            {
                return default(T);
            }
            if (dictGo is T)
            {
                return dictGo as T;
            }
            // Lets a GameObject entry serve any of its components, for example Get<Image> on a
            // stored button object.
            if (dictGo is GameObject)
            {
                T c = (dictGo as GameObject).GetComponent<T>();
                if (c == null)
                    return default(T);
                return c;
            }
            return default(T);
        }


        public Object GetObject(string key)
        {
            Object dictGo;
            if (!dict.TryGetValue(key, out dictGo))
            {
                return null;
            }
            return dictGo;
        }
        public void OnBeforeSerialize()
        {
        }

        public void OnAfterDeserialize()
        {
            // The serialized list is the source of truth; for duplicate keys only the first entry
            // is kept.
            dict.Clear();
            foreach (ReferenceCollectorData t in data)
            {
                if (!dict.ContainsKey(t.key))
                {
                    dict.Add(t.key, t.gameObject);
                }
            }
        }
    }
}
