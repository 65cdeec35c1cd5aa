using UnityEngine;

/// <summary>
/// 字符串下拉框：选项直接给出，或由 dataField 指定的成员提供
/// （string[]、List&lt;string&gt; 或 List&lt;PopUpDataCollection&gt;）
/// </summary>
public class PopupStringAttribute : PropertyAttribute
{
    /// <summary>
    /// 提供选项的字段或属性名
    /// </summary>
    public string dataField;

    public string label;
    public string[] options;

    public PopupStringAttribute()
    {
    }

    public PopupStringAttribute(string label, string[] options)
    {
        this.label = label;
        this.options = options;
    }
}
