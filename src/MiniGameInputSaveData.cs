/*
 * Keeps string inputs under caller-chosen keys and saves them as one JSON dictionary under its own
 * save key. Loading replaces the dictionary and falls back to an empty one, and saving writes it
 * only when it is not null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 参与游戏访客的小游戏字符串输入
/// </summary>
public class MiniGameInputSaveData : SubSaveData<MiniGameInputSaveData>
{
    private const string KEY = "MiniGameInput_Savedata";

    private Dictionary<string, string> _data;
    protected override void OnLoadAfterHandle(string slotName)
    {
        //从存档中读取数据，如果有空值，那么初始化为空。
        base.OnLoadAfterHandle(slotName);
        // An absent save key reads as an empty string; the null-coalescing fallback covers a null
        // parse result.
        _data = this.FromJson<Dictionary<string, string>>(Owner.GetString(KEY, "")) ?? new Dictionary<string, string>();
    }

    protected override void OnSaveBeforeHandle(string slotName)
    {
        base.OnSaveBeforeHandle(slotName);
        if (_data != null)
        {
            Owner.SetString(KEY, ToJson(_data));
        }
    }

    protected override void OnDataDeletedHandle()
    {
        //删除数据
        base.OnDataDeletedHandle();
        _data.Clear();
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void SetData(string key, string content)
    {
        // The indexer overwrites any existing value for the key instead of throwing.
        _data[key] = content;
        SetDirty();
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    public string GetData(string key, string defaultValue)
    {
        // Keys never set return defaultValue and leave the dictionary unchanged.
        if (_data.TryGetValue(key, out var result))
        {
            return result;
        }

        return defaultValue;
    }
}
