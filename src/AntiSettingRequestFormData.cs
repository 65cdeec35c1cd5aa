/// <summary>
/// 防沉迷配置请求表
/// </summary>
public class AntiSettingRequestFormData
{
    /// <summary>
    /// This is set by the constructor and stays publicly writable.
    /// </summary>
    public string projectName;
    public AntiSettingRequestFormData(string projectName)
    {
        this.projectName = projectName;
    }
}
