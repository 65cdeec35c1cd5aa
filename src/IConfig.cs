using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 基础配置数据接口
/// </summary>
public interface IConfig {
    /// <summary>
    /// 获取配置数据项
    /// </summary>
    IList ConfigItems { get; }
    /// <summary>
    /// 导出文件名
    /// </summary>
    string FileName { get; }
    /// <summary>
    /// 数据Id名
    /// </summary>
    string IdName { get; }
    /// <summary>
    /// 编辑器数据项
    /// </summary>
    List<ConfigEditorItem> EditorItems { get; }
    /// <summary>
    /// 根据数据项获取表格数据
    /// </summary>
    Dictionary<string, string> GetTableData(object vo);
    /// <summary>
    /// 克隆编辑器数据项
    /// </summary>
    ConfigEditorItem Clone(ConfigEditorItem item);
    /// <summary>
    /// 初始化编辑器数据项
    /// </summary>
    void InitEditorItems();
    /// <summary>
    /// 创建一个编辑器数据项
    /// </summary>
    ConfigEditorItem CreateEditorItem();
}
