using UnityEngine;

/// <summary>
/// 配置表基类：同步读取 Resources 下的 csv 文本，交给子类解析
/// </summary>
public abstract class BaseConfig
{
    public BaseConfig()
    {
    }

    /// <summary>
    /// fileName 为 Resources 下的路径，如 "Config/localize/language"
    /// </summary>
    public BaseConfig(string fileName)
    {
        LoadFile(fileName);
    }

    /// <summary>
    /// 当前读取的配置文件
    /// </summary>
    public string FileName { get; private set; }

    /// <summary>
    /// 清空旧数据后读取并解析配置文件
    /// </summary>
    public void LoadFile(string fileName)
    {
        FileName = fileName;
        OnParserResetHandle();
        TextAsset asset = Resources.Load<TextAsset>(fileName);
        OnParserHandle(new CSV(asset));
    }

    protected abstract void OnParserHandle(CSV csv);

    protected virtual void OnParserResetHandle()
    {
    }
}
