/*
 * Holds one configuration value: Init splits text into a string array with ConfigUtil according to
 * a parser type, and typed getters read that array by index, stripping one pair of surrounding
 * braces. Writing goes the other way: GetTableStringData resets a buffer, calls OnWrite so a
 * subclass appends values through WriteData, then joins them with ConfigUtil. WriteData calls are
 * ignored until the first GetTableStringData creates the buffer. Subclasses customise parsing
 * through OnRead and OnInit, and writing through OnWrite or GetValues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using ObvaLor;

public abstract class BaseKeyData
{
    private string _error;
    private string _text;
    private string[] _values;
    private ConfigUtil.ParserType _parserType;

    /// <summary>
    /// 写数据时的缓存
    /// </summary>
    private List<string> _tempStrings;

    public void Init(string text, ConfigUtil.ParserType parserType)
    {
        _text = text;
        _parserType = parserType;
        // Values and count are set before OnRead and OnInit run, so both hooks can read
        // OwnerValues and ValueCount.
        _values = ConfigUtil.ParserValueList(text, parserType);
        _valueCount = _values.Length;
        OnRead();
        OnInit(_values);
    }

    protected virtual void OnInit(string[] values)
    {
    }

    protected int _valueCount;

    public int ValueCount => _valueCount;

    public string GetString(int index)
    {
        if (!HasData(index))
        {
            return "";
        }

        var value = OwnerValues[index];
        if (string.IsNullOrEmpty(value))
        {
            return "";
        }

        // Undoes the wrapping added by WriteData(BaseKeyData); for example "{1,2}" becomes "1,2",
        // ready to be parsed again as nested data.
        if (value[0] == '{' && value[value.Length - 1] == '}')
        {
            value = value.Remove(0, 1);
            value = value.Remove(value.Length - 1, 1);
        }

        return value;
    }

    public int GetInt(int index)
    {
        return ConfigUtil.ToInt(GetString(index));
    }

    public float GetFloat(int index)
    {
        return ConfigUtil.ToFloat(GetString(index), 0f);
    }

    public bool GetBool(int index)
    {
        return ConfigUtil.ToBool(GetString(index));
    }

    public T GetIntEnum<T>(int index) where T : struct
    {
        return ConfigUtil.ToIntEnum<T>(GetString(index));
    }

    public T GetStringEnum<T>(int index) where T : struct
    {
        return ConfigUtil.ToStringEnum<T>(GetString(index));
    }

    public void WriteData<T>(T _enum) where T : struct
    {
        WriteData(_enum.ToString());
    }

    public void WriteData(string value)
    {
        _tempStrings?.Add(value);
    }

    public void WriteData(float value)
    {
        _tempStrings?.Add(value.ToString());
    }

    public void WriteData(int value)
    {
        _tempStrings?.Add(value.ToString());
    }

    public void WriteData(bool value)
    {
        // Boolean.GetHashCode gives 1 for true and 0 for false, so booleans are stored as "1" or
        // "0".
        _tempStrings?.Add(value.GetHashCode().ToString());
    }

    public void WriteData(BaseKeyData value)
    {
        // Nested data is serialised recursively and wrapped in braces so GetString can recognise
        // and unwrap it on read.
        _tempStrings?.Add("{" + value.GetTableStringData(nesting: true) + "}");
    }

    public void WriteData(IList value)
    {
        _tempStrings?.Add(ConfigUtil.KeyDatasToText(value));
    }

    public bool HasData(int index)
    {
        if (OwnerValues == null)
        {
            return false;
        }

        // An index past the last value counts as missing, so trailing fields absent from the text
        // read as "" and convert from an empty string.
        if (index > OwnerValues.Length - 1)
        {
            return false;
        }

        return true;
    }

    public string ToJson(object data)
    {
        return JsonUtil.ToJson(data);
    }

    public T FromJson<T>(string json)
    {
        return JsonUtil.FromJson<T>(json);
    }

    public object FromJson(string json, Type type)
    {
        return JsonUtil.FromJson(json, type);
    }

    public string ToTextValue(List<string> datas)
    {
        return ToTextValue(datas.ToArray());
    }

    public string ToTextValue(string[] datas)
    {
        return ConfigUtil.ValueListToText(datas, _parserType, true);
    }

    public string GetTableStringData(ConfigUtil.ParserType parserType = ConfigUtil.ParserType.normal,
        bool nesting = true)
    {
        // The buffer is created lazily on the first write pass and emptied on later ones, so each
        // pass starts from nothing.
        if (_tempStrings == null)
        {
            _tempStrings = new List<string>();
        }
        else
        {
            _tempStrings.Clear();
        }

        OnWrite();
        string str = "";
        // When OnWrite adds nothing, the original text is returned unchanged, so a type without
        // write logic round-trips its input.
        if (_tempStrings.Count == 0)
        {
            str = _text;
        }
        else
        {
            str = ConfigUtil.ValueListToText(_tempStrings.ToArray(), parserType, nesting);
        }

        _tempStrings.Clear();
        return str;
    }

    [JsonIgnore] public ConfigUtil.ParserType ParserType => _parserType;

    [JsonIgnore]
    public string Text => _text;

    [JsonIgnore]
    public string Error => _error;

    public void SetError(string error)
    {
        _error = error;
    }

    public string[] OwnerValues => _values;

    protected virtual void OnRead()
    {
    }

    /// <summary>
    /// By default each string from GetValues is written in order; a null list writes nothing, which
    /// makes GetTableStringData return the original text.
    /// </summary>
    protected virtual void OnWrite()
    {
        var datas = GetValues();
        if (datas != null)
        {
            foreach (var text in datas)
            {
                WriteData(text);
            }
        }
    }

    protected virtual string IsError()
    {
        return "";
    }

    public void CopyStringValue()
    {
        var text = GetCopyStringValue();
        EgoTool.CopyToClipboard(text);
        Debug.Log(text);
    }

    public string GetCopyStringValue()
    {
        // Serialises this object with the normal parser type and without nesting.
        return ConfigUtil.KeyDataToText(this, ConfigUtil.ParserType.normal, false);
    }

    public virtual IEnumerable KeyList
    {
        // Dropdown items come from KeyDataCfg, which is null unless a subclass overrides it.
        get { return ConfigUtil.GetConfigDropdownItems(KeyDataCfg); }
    }
    
    protected virtual IConfig KeyDataCfg => null;

    protected virtual List<string> GetValues()
    {
        return null;
    }
}
