/*
 * Keeps a map from slot name to info string and stores it as JSON under one key in the owning
 * store. After a load it rebuilds the map and fills a cache of each listed slot's saved
 * parameters, such as the icon, fetched from the owner. Before a save it writes the map back under
 * that key. SlotSaveParam and SlotParamData are plain holders for the icon, plus the info in the
 * latter.
 */
using PrineBex;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 存储信息描述文件（json）
/// </summary>
public class SlotDescriptionData : SubSaveData<SlotDescriptionData>
{
    /// <summary>
    /// 数据存储的槽 列表
    /// </summary>
    Dictionary<string, string> _slotDatas;


    /// <summary>
    /// 数据存储的槽 参数
    /// </summary>
    Dictionary<string, SlotSaveParam> _cacheSlotSaveParams;

    /// <summary>
    /// 存储描述信息的关键词
    /// </summary>
    const string SLOT_DESCRIPTION_KEY = "SlotDescription";

    /// <summary>
    /// 加载数据回调
    /// </summary>
    /// <param name="slotName"></param>
    protected override void OnLoadAfterHandle(string slotName)
    {
        base.OnLoadAfterHandle(slotName);
        // A missing key reads as "", and if the parse yields null the map becomes empty, so later
        // lookups never see a null map after a load.
        _slotDatas = FromJson<Dictionary<string, string>>(Owner.GetString(SLOT_DESCRIPTION_KEY, ""));
        if (_slotDatas == null)
        {
            _slotDatas = new Dictionary<string, string>();
        }
        // The cache is rebuilt only after the map, because ReloadSlotParam skips slots that are
        // not in the map.
        CacheSlotSaveParams();
    }

    protected override void OnSaveBeforeHandle(string slotName)
    {
        base.OnSaveBeforeHandle(slotName);
        // Nothing is written while the map has never been created.
        if (_slotDatas != null)
        {
            Owner.SetString(SLOT_DESCRIPTION_KEY, ToJson(_slotDatas));
        }
    }

    /// <summary>
    /// 保存存储槽参数
    /// </summary>
    /// <param name="slotName"></param>
    /// <param name="slotParamData"></param>
    public void SaveSlotParam(string slotName, string slotParamData)
    {
        // A null or empty info is ignored, so a slot saved without info gets no entry.
        if (string.IsNullOrEmpty(slotParamData))
        {
            return;
        }
        if (_slotDatas == null)
        {
            _slotDatas = new Dictionary<string, string>();
        }
        // An existing slot's info is replaced; a new slot is added.
        if (_slotDatas.ContainsKey(slotName))
        {
            _slotDatas[slotName] = slotParamData;
        }
        else
        {
            _slotDatas.Add(slotName, slotParamData);
        }
        ReloadSlotParam(slotName);

        // The owning store is saved at once, not left for a later save.
        SaveNow();
    }

    public void DeleteSlotParam(string slotName)
    {
        // An unknown slot is a no-op, with no save.
        if (!HasSlotParam(slotName))
        {
            return;
        }
        _slotDatas.Remove(slotName);
        // The cached parameters are dropped too, so GetSlotParamData cannot return an icon for a
        // deleted slot.
        if (_cacheSlotSaveParams != null && _cacheSlotSaveParams.ContainsKey(slotName))
        {
            _cacheSlotSaveParams.Remove(slotName);
        }
        SaveNow();
    }

    /// <summary>
    /// 加载所有存储槽的参数
    /// </summary>
    private void CacheSlotSaveParams()
    {
        if (_slotDatas != null)
        {
            if (_cacheSlotSaveParams != null)
            {
                // The old cache is cleared before reloading, so slots no longer in the map lose
                // their cached parameters; a null map leaves the cache as it is.
                _cacheSlotSaveParams.Clear();
            }
            foreach (KeyValuePair<string, string> kv in _slotDatas)
            {
                ReloadSlotParam(kv.Key);
            }
        }
    }

    /// <summary>
    /// 更新存储槽参数
    /// </summary>
    /// <param name="slotName"></param>
    public void ReloadSlotParam(string slotName)
    {
        if (!HasSlotParam(slotName))
        {
            return;
        }
        var param = Owner.Internal_LoadSlotSaveParam(slotName);
        // When the owner returns nothing, any entry already cached for the slot is kept.
        if (param == null)
        {
            return;
        }
        if (_cacheSlotSaveParams == null)
        {
            _cacheSlotSaveParams = new Dictionary<string, SlotSaveParam>();
        }
        if (_cacheSlotSaveParams.ContainsKey(slotName))
        {
            _cacheSlotSaveParams[slotName] = param;
        }
        else
        {
            _cacheSlotSaveParams.Add(slotName, param);
        }
    }

    private SlotSaveParam GetSlotSaveParam(string slotName)
    {
        if(_cacheSlotSaveParams == null)
        {
            return null;
        }
        if (_cacheSlotSaveParams.ContainsKey(slotName))
        {
            return _cacheSlotSaveParams[slotName];
        }
        return null;
    }

    /// <summary>
    /// Returns null for a slot with no entry; otherwise icon is null when nothing is cached and
    /// info comes from the map.
    /// </summary>
    public SlotParamData GetSlotParamData(string slotName)
    {
        if (!HasSlotParam(slotName))
        {
            return null;
        }

        SlotParamData param = new SlotParamData();
        var savedParam = GetSlotSaveParam(slotName);
        if(savedParam != null)
        {
            param.icon = savedParam.icon;
        }
        param.info = GetSlotParam(slotName);
        return param;
    }


    /// <summary>
    /// 获取存储槽的参数
    /// </summary>
    /// <param name="slotName"></param>
    /// <returns></returns>
    public string GetSlotParam(string slotName)
    {
        if (_slotDatas != null && _slotDatas.ContainsKey(slotName))
        {
            return _slotDatas[slotName];
        }
        // An unknown slot, or a map not yet loaded, gives "".
        return "";
    }


    /// <summary>
    /// 是否存在对应的数据存储槽
    /// </summary>
    /// <param name="slotName"></param>
    /// <returns></returns>
    public bool HasSlotParam(string slotName)
    {
        if (_slotDatas == null)
        {
            return false;
        }
        if (!_slotDatas.ContainsKey(slotName))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取存在的存储槽数量
    /// </summary>
    public int ExistSlotCount
    {
        get
        {
            if (_slotDatas == null) {
                return 0;
            }
            return _slotDatas.Count;
        }
    }

    /// <summary>
    /// Returns the live map, which is null before the first load or save of a parameter.
    /// </summary>
    public Dictionary<string, string> SlotDatas
    {
        get { return _slotDatas; }
    }
}

/// <summary>
/// 存储槽存储参数
/// </summary>
public class SlotSaveParam
{
    public Texture2D icon;
}

/// <summary>
/// 存储槽参数数据
/// </summary>
public class SlotParamData
{
    /// <summary>
    /// 存储槽图标
    /// </summary>
    public Texture2D icon;
    public string info;
}
