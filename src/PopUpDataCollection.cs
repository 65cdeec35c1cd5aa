using UnityEngine;
/// <summary>
/// 弹窗数据收集
/// </summary>
public struct PopUpDataCollection
{
    /// <summary>
    /// 字符串数据
    /// </summary>
    public string stringValue;
    /// <summary>
    /// 界面名
    /// </summary>
    public string guiLabel;
}
