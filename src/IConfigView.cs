/// <summary>
/// 可在配置查看器中打开的配置表
/// </summary>
public interface IConfigView
{
}
