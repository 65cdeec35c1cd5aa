/*
 * Base class for typed config tables loaded from CSV. When a CSV is handed to OnParserHandle, the
 * headers and comments are kept and each row is decoded through the subclass's OnDecodeCSVHandle
 * into csvData, which the lookup methods then read; OnParserResetHandle empties it and drops the
 * cached ConfigList. For editing, each value object is wrapped in a ConfigEditorItem, and
 * GetTableData turns an object back into column-name-to-text pairs, first through a subclass hook
 * and then by reflection over its public members. T2 is the type handed out by the lazily created
 * static Instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrineBex;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

/**
 * 必须实现2个泛型接口，如：
 * AIAttackConfig : CSVConfig< AIAttackVO, AIAttackData >
 * CSVConfig使用的泛型需要如下2个,如：
 * CSVConfig<AIAttackVO, AIAttackData>
 * 其中，AIAttackVO用来表达配置数据结构，AIAttackData用来表达该配置单例数据访问接口
 */

public abstract class CSVConfig<T> : CSVConfig<T, object> where T : new()
{
    /// <summary>
    /// With T2 fixed to object, Instance on this form creates a plain object.
    /// </summary>
    public CSVConfig()
    {
    }

    public CSVConfig(string fileName) : base(fileName)
    {
    }
}

public abstract class CSVConfig<T, T2> : BaseConfig, IConfig
    where T : new()
    where T2 : new()
{
    /// <summary>
    /// Subclasses build one value object from a parsed line and report the key under which csvData
    /// stores it.
    /// </summary>
    protected abstract T OnDecodeCSVHandle(CSVLine data, out string key);

    public CSVData<T> csvData = new CSVData<T>();
    /// <summary>
    /// Cached result of GetConfigList; it is built on first use and cleared only by
    /// OnParserResetHandle.
    /// </summary>
    private List<T> cfgList;

    private string[] _headers;
    private string[] _comments;

    public CSVConfig()
    {
    }

    public CSVConfig(string fileName) : base(fileName)
    {
    }

    public CSVData<T> GetCSVData()
    {
        return csvData;
    }

    protected override void OnParserHandle(CSV csv)
    {
        // Headers and comments are taken from this CSV before decoding, so IdName and Comments
        // match the data just loaded.
        _headers = csv.Headers;
        _comments = csv.Comments;
        csvData.InitCSV(csv, new CSVData<T>.DecodeDataHandle(OnDecodeCSVHandle));
    }

    protected override void OnParserResetHandle()
    {
        base.OnParserResetHandle();
        // The cache is dropped so the next ConfigList read rebuilds it from whatever csvData then
        // holds.
        cfgList = null;
        this.csvData.Clear();
    }


    public T DecodeCSVLine(CSVLine data, out string key)
    {
        return OnDecodeCSVHandle(data, out key);
    }

    /// <summary>
    /// 根据key获得数据
    /// </summary>
    /// <param name="key">索引key</param>
    public T GetData(string key)
    {
        // When the lookup yields null, a new T is returned instead; that object is not stored in
        // csvData, so changes to it are not kept.
        T data = csvData.GetDataBy(key);
        if (data == null)
        {
            return new T();
        }

        return data;
    }

    public T GetData(int key)
    {
        return csvData.GetDataByIntId(key);
    }

    public bool HasData(string key)
    {
        // Null or empty keys log an error and count as absent without reaching csvData.
        if (string.IsNullOrEmpty(key))
        {
            Debug.LogError("key is null");
            return false;
        }
        try
        {
            return csvData.HasData(key);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// 所有配置
    /// </summary>
    public List<T> ConfigList
    {
        get { return GetConfigList(); }
    }

    public List<T> GetConfigList()
    {
        if (cfgList == null)
        {
            // Values are copied in ItemList order on the first call; later calls return the same
            // list instance.
            cfgList = new List<T>();
            foreach (var item in this.csvData.ItemList)
            {
                cfgList.Add(item.Value);
            }
        }

        return cfgList;
    }

    /// <summary>
    /// Each closed CSVConfig&lt;T, T2&gt; type has its own copy of this static field, so each
    /// config type keeps a separate singleton.
    /// </summary>
    private static T2 instance;

    /// <summary>
    /// 指向单例以供访问
    /// </summary>
    public static T2 Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first access with T2's parameterless constructor.
                instance = new T2();
            }

            return instance;
        }
    }

    public System.Collections.IList ConfigItems
    {
        get
        {
            return ConfigList;
        }
    }

    /// <summary>
    /// 获取Id名
    /// </summary>
    public string IdName
    {
        get
        {
            // The first header names the key column, since CSV keys each row by its first cell;
            // the result is empty before any CSV has been parsed.
            if (Headers != null && Headers.Length > 0)
            {
                return Headers[0];
            }
            return "";
        }
    }

    protected string[] Headers
    {
        get { return _headers; }
        set { _headers = value; }
    }

    protected string[] Comments
    {
        get { return _comments; }
        set { _comments = value; }
    }

    protected string GetKeyListData(System.Collections.IList list)
    {
        return ConfigUtil.KeyDatasToText(list);
    }

    /// <summary>
    /// 根据CSV读取的本地数据初始化编辑器数据
    /// </summary>
    public void InitEditorItems()
    {
        // The list is cleared first, so calling this again replaces the items rather than
        // duplicating them.
        this.editorItems.Clear();
        foreach (var item in ConfigList)
        {
            CreateEditorItem(item);
        }
    }

    public ConfigEditorItem CreateEditorItem()
    {
        return CreateEditorItem(new T());
    }

    public ConfigEditorItem CreateEditorItem(T vo)
    {
        ConfigEditorItem editorItem = new ConfigEditorItem();
        editorItem.data = vo;
        // The object's hash code is only a default label; OnProviderEditorItemHandle may set a
        // better name and other fields.
        editorItem.displayName = vo.GetHashCode().ToString();
        OnProviderEditorItemHandle(editorItem, vo);
        this.editorItems.Add(editorItem);
        return editorItem;
    }

    protected abstract void OnProviderEditorItemHandle(ConfigEditorItem editorItem, T vo);

    /// <summary>
    /// CSV标记的数据
    /// </summary>
    public List<ConfigEditorItem> editorItems = new List<ConfigEditorItem>();

    /// <summary>
    /// CSV标记编辑器数据列表
    /// </summary>
    public List<ConfigEditorItem> EditorItems
    {
        get { return editorItems; }
    }

    /// <summary>
    /// 自动生成数据到CSV
    /// </summary>
    public void AutoLoadTableDataAt<T0>(Dictionary<string, string> tableData, object vo)
    {
        // Only public fields and properties are read, since GetFields and GetProperties are called
        // without binding flags.
        var type = vo.GetType();
        var fieldInfos = type.GetFields();
        var propertyInfos = type.GetProperties();
        var members = new List<MemberInfo>();
        members.AddRange(fieldInfos);
        members.AddRange(propertyInfos);
        // Type names are compared by prefix, for example System.Int32 or System.Single. A user
        // enum's type name, such as Game.Element, does not start with System.Enum, so such enums
        // reach the IsEnum branch instead.
        var acceptValueTypes = new List<string>()
        {
            typeof(int).ToString(),
            typeof(string).ToString(),
            typeof(float).ToString(),
            typeof(bool).ToString(),
            typeof(Enum).ToString(),
        };
        foreach (var item in members)
        {
            object value = null;
            Type memberType = null;
            var fieldInfo = item as FieldInfo;
            if (fieldInfo != null)
            {
                memberType = fieldInfo.FieldType;
                value = fieldInfo.GetValue(vo);
            }
            else
            {
                var propertyInfo = item as PropertyInfo;
                if (propertyInfo == null)
                    continue;

                memberType = propertyInfo.PropertyType;
                value = propertyInfo.GetValue(vo);
            }

            var memberName = item.Name;
            // Members already present keep their value, so entries written by
            // OnProviderTableDataHandle override the automatic ones.
            if (tableData.ContainsKey(memberName) == false)
            {
                // Lists are checked first, so arrays of ints or strings are joined with ';'
                // through KeyDatasToText rather than written with ToString; null or empty lists
                // become an empty cell.
                if (typeof(System.Collections.IList).IsAssignableFrom(memberType))
                {
                    var list = value as System.Collections.IList;
                    //是一个值列表
                    if (list != null && list.Count > 0)
                    {
                        var valueText = ConfigUtil.KeyDatasToText(list);
                        tableData.Add(memberName, valueText);
                    }
                    else
                    {
                        tableData.Add(memberName, "");
                    }
                }
                else if (typeof(BaseKeyData).IsAssignableFrom(memberType))
                {
                    if (value == null)
                        tableData.Add(memberName, "");
                    else
                        tableData.Add(memberName, ConfigUtil.KeyDataToText(value as BaseKeyData));
                }
                else if (acceptValueTypes.FindIndex((acceptType) => memberType.ToString().StartsWith(acceptType)) != -1)
                {
                    if (value == null)
                        tableData.Add(memberName, "");
                    else
                        tableData.Add(memberName, value.ToString());
                }
                else if (memberType.IsEnum)
                {
                    // Enums are written by member name. Members that match no branch, such as a
                    // Vector3, get no entry at all.
                    tableData.Add(memberName, value.ToString());
                }
            }
        }
    }

    public void AutoLoadTableData(Dictionary<string, string> tableData, T vo)
    {
        AutoLoadTableDataAt<T>(tableData, vo);
    }

    public Dictionary<string, string> GetTableData(object vo)
    {
        var result = new Dictionary<string, string>();
        // The subclass hook runs before the reflection pass so its entries take priority; a vo
        // that is not a T throws InvalidCastException.
        OnProviderTableDataHandle(result, (T) vo);
        AutoLoadTableData(result, (T) vo);
        return result;
    }

    protected virtual void OnProviderTableDataHandle(Dictionary<string, string> tableData, T vo)
    {
    }

    public ConfigEditorItem Clone(ConfigEditorItem item)
    {
        ConfigEditorItem result = new ConfigEditorItem();
        EgoTool.CopyFields(result, item);
        // The data object is recreated from its runtime type, which may be a subclass of T, and
        // its fields are then copied onto the new instance.
        result.data = Activator.CreateInstance(item.data.GetType());
        EgoTool.CopyFields(result.data, item.data);
        result.displayName = result.GetHashCode().ToString();
        // Unlike CreateEditorItem, this does not add the clone to editorItems.
        OnProviderEditorItemHandle(result, (T) result.data);
        return result;
    }
}
