/*
 * Editor-side wrapper that pairs a data object with its IConfig table. It derives the tree path
 * and the id value from the config. It tracks edits through a read-and-reset flag that
 * OnValueChanged raises. It also stores a modify state and an optional item that it is to be
 * inserted under.
 */
using System.Collections.Generic;
using PrineBex;
using UnityEngine;
using System.Text.RegularExpressions;
using System;
using System.Reflection;

public class ConfigEditorItem : ObjectEditorItem
{
    [HideInInspector]
    public string displayName;
    [HideInInspector]
    public Texture displayIcon;
    public IConfig CsvConfig;
    [HideInInspector]
    public string treePath;//文件树的路径
    private ConfigEditorItemState _modifyState;
    private ConfigEditorItem _underByItem;

    public string FileName
    {
        get
        {
            if (CsvConfig == null)
            {
                Debug.LogError("CsvConfig 文件不存在: " + displayName);
                return null;
            }

            return CsvConfig.FileName;
        }
    }
    public string ConfigName
    {
        get
        {
            // Removes every "Config/" occurrence, so "Config/localize/language" becomes
            // "localize/language".
            return FileName.Replace("Config/", "");
        }
    }


    public string IdName
    {
        get
        {
            return CsvConfig.IdName;
        }
    }

    /// <summary>
    /// Reads, by reflection, the public field of data named by the config's IdName. If no such
    /// field exists it logs an error and returns an empty string.
    /// </summary>
    public string GetIdValue(IConfig csvConfig)
    {
        Type type = data.GetType();
        FieldInfo field = type.GetField(csvConfig.IdName);
        if (field == null)
        {
            Debug.LogError(type.Name + " 未找到成员变量：" + csvConfig.IdName);
            return "";
        }
        return field.GetValue(data).ToString();
    }
    public string IdValue
    {
        get
        {
            return GetIdValue(CsvConfig);
        }
    }

    public string GetTreePath()
    {
        //尖括号及其中的内容将被删除
        string tempdisplayName = Regex.Replace(displayName, "<(?<str>.*?)>", "");

        // Tags in angle brackets are stripped non-greedily, then "Config" is dropped from the file
        // name. For example, file "Config/localize/language" with display "<b>Hi</b>" gives
        // "/localize/language/Hi".
        return FileName.Replace("Config","") + "/" + tempdisplayName;
    }
    public Texture GetTreeIcon()
    {
        return displayIcon;
    }

    public void InsertUnder(ConfigEditorItem byItem)
    {
        _underByItem = byItem;
    }

    public void CleanInsertUnder()
    {
        _underByItem = null;
    }

    public ConfigEditorItem GetInsertUnderItem()
    {
        return _underByItem;
    }

    public ConfigEditorItemState ModifyState
    {
        get
        {
            return _modifyState;
        }
        set
        {
            if (_modifyState != value)
            {
                _modifyState = value;
                // A state change also clears the changed flag through EndChangeCheck, and the
                // flag's old value is discarded.
                EndChangeCheck();
            }
        }
    }

    public Dictionary<string, string> GetTableData()
    {
        return CsvConfig.GetTableData(data);
    }

    public ConfigEditorItem Clone()
    {
        if (CsvConfig != null)
        {
            ConfigEditorItem tempData = CsvConfig.Clone(this);
            // The clone comes from CsvConfig.Clone and gets its tree path recomputed. Without a
            // config, Clone returns null.
            tempData.treePath = tempData.GetTreePath();
            return tempData;
        }
        return null;
    }

    public override void OnValueChanged()
    {
        base.OnValueChanged();
        isValueChanged = true;
        if (OnValueChangedAction != null)
        {
            OnValueChangedAction(this);
        }
    }
    //是否数据发生了变化
    [HideInInspector]
    public Action<ConfigEditorItem> OnValueChangedAction;//数据发生变化
    private bool isValueChanged;
    public bool EndChangeCheck()
    {
        // Returns whether the data changed since the last call, and resets the flag.
        bool result = isValueChanged;
        isValueChanged = false;
        return result;
    }

    public bool IsValueChanged
    {
        get
        {
            return isValueChanged;
        }
    }
    public enum ConfigEditorItemState
    {
        None,
        Modified,
        Deleted,
        Added
    }
}
