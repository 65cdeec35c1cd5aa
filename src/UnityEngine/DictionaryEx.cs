using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public static class DictionaryEx
    {
        /// <summary>
        /// 取值，键不存在时返回默认值
        /// </summary>
        public static V GetValue<K, V>(this Dictionary<K, V> dictionary, K key)
        {
            // Stays default(V) for a missing key: null for references, 0 for numbers. A null key
            // still throws.
            V value;
            dictionary.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// 赋值，键不存在时添加，存在时覆盖
        /// </summary>
        public static void SetValue<K, V>(this Dictionary<K, V> dictionary, K key, V value)
        {
            dictionary[key] = value;
        }

        /// <summary>
        /// 把元素加入键对应的列表，列表不存在时先创建
        /// </summary>
        public static void AddCEList<K, T>(this Dictionary<K, List<T>> dictionary, K key, T item)
        {
            List<T> list;
            // One lookup when the key exists. A new key gets its list stored before the item is
            // added.
            if (!dictionary.TryGetValue(key, out list))
            {
                list = new List<T>();
                dictionary.Add(key, list);
            }
            list.Add(item);
        }
    }
}
