/*
 * Typed reader over one CSV row, stored as a map from column name to cell string. SetData must be
 * called first, because every getter goes through Get(key, string), which dereferences that map.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSVLine
{
    private Dictionary<string, string> data;

    public void SetData(Dictionary<string, string> data)
    {
        this.data = data;
    }

    // 默认值方法
    public float GetFloat(string key)
    {
        return Get(key, 0f);
    }
    public int GetInt(string key)
    {
        return Get(key, 0);
    }
    /// <summary>
    /// Compares the cell with "1" or its lowercased value with "true". A missing column reads as ""
    /// and so gives false.
    /// </summary>
    public bool GetBool(string key)
    {
        // true,True,1, 都可以表示true
        return GetString(key) == "1"  || GetString(key).ToLower() == "true";
    }

    public string GetString(string key)
    {
        return Get(key, "");
    }
    public T GetIntEnum<T>(string key) where T : struct
    {
        return GetStringEnum<T>(key);
    }
    /// <summary>
    /// Tries the cell as an enum name first. If that fails it falls back to the cell as an integer,
    /// so an empty or unparsable cell gives the enum member with value 0.
    /// </summary>
    public T GetStringEnum<T>(string key) where T : struct
    {
        T result;
        if (!System.Enum.TryParse(GetString(key), out result))
        {
            return (T)System.Enum.ToObject(typeof(T), GetInt(key));
        }
        return result;
    }
    ///浮点型
    public float Get(string key, float defaultValue)
    {
        return ConfigUtil.ToFloat(Get(key, ""), defaultValue);
    }
    
    /// 整数
    public int Get(string key, int defaultValue)
    {
        string str = Get(key, "");
        int value;
        if (!int.TryParse(str, out value)) value = defaultValue;
        return value;
    }

    /// 字符串
    public string Get(string key, string defaultValue)
    {
        if (data.ContainsKey(key))
        {
            return data[key];
        }
        else
        {
            return defaultValue;
        }
    }
    
    public List<string> GetKeys()
    {
        return new List<string>(data.Keys);
    }
}
