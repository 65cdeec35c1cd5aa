/*
 * Inspector demo of the PopupString attribute, fed by fixed options, an Inspector-edited array,
 * property getters that return arrays or lists, another component, and value-and-label data
 * entries. Each dataField is given through nameof, so renaming a source member keeps the attribute
 * in step.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PopupString使用例子类
/// </summary>
public class ExamplePopUpString : BaseObject
{
    /// <summary>
    /// 直接使用
    /// </summary>
    [Header("普通方式")]
    [PopupString("", new string[]{"a", "b", "c"})]
    public string normalString;

    /// <summary>
    /// 直接编辑集合
    /// </summary>
    [PopupString(dataField = nameof(publicStrings))]
    [Header("Inspector编辑列表")]
    public string publicString;

    /// <summary>
    /// Edited in the Inspector, and read by the publicString popup through its dataField.
    /// </summary>
    public string[] publicStrings;

    /// <summary>
    /// 通过get方式获取
    /// </summary>
    [Header("Get方式提供列表")]
    [PopupString(dataField = nameof(GetStrings))]
    public string getString;
    
    /// <summary>
    /// Returns a new array on each read, so the options stay fixed at three entries.
    /// </summary>
    public string[] GetStrings
    {
        get
        {
            return new[] { "1", "2", "3" };
        }
    }

    /// <summary>
    /// 通过get方式获取List数据类型
    /// </summary>
    [Header("Get方式提供List列表")]
    [PopupString(dataField = nameof(GetListStrings))]
    public string getListString;

    public List<string> GetListStrings
    {
        get
        {
            // Feeds two fields, getListString and searchString, with the same three entries.
            return new List<string>()
            {
                "one",
                "two",
                "three"
            };
        }
    }

    /// <summary>
    /// 支持搜索框
    /// </summary>
    [Header("支持搜索过滤")]
    [PopupString(dataField = nameof(GetListStrings))]
    public string searchString;
    
    /// <summary>
    /// 通过其他类提供列表
    /// </summary>
    [Header("通过其他类提供列表")]
    [PopupString(dataField = nameof(OtherDatas))]
    public string otherDataString;

    /// <summary>
    /// Each entry in the source pairs a stringValue with a separate guiLabel.
    /// </summary>
    [PopupString(dataField = nameof(GetListDatas))]
    [Header("通过数据类提供列表")]
    public string getListDatas;
    /// <summary>
    /// Source component for OtherDatas; while it is unassigned that property yields null.
    /// </summary>
    public ExampleOtherData otherData;

    public List<PopUpDataCollection> GetListDatas
    {
        get
        {
            return new List<PopUpDataCollection>()
            {
                new PopUpDataCollection()
                {
                    stringValue = "one",
                    guiLabel = "一"
                },
                new PopUpDataCollection()
                {
                    stringValue = "two",
                    guiLabel = "二"
                },
                new PopUpDataCollection()
                {
                    stringValue = "three",
                    guiLabel = "三"
                }
            };
        }
    }
    

    public List<string> OtherDatas
    {
        get
        {
            // Returns null rather than an empty list when no ExampleOtherData is set.
            return otherData == null ? null : otherData.StringDatas;
        }
    }

    /// <summary>
    /// The same data source used on a List&lt;string&gt; field instead of a single string.
    /// </summary>
    [PopupString(dataField = nameof(GetListDatas))]
    public List<string> listValues;
}
