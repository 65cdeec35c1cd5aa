/// <summary>
/// 打开界面时传入的参数
/// </summary>
public interface IUIParam
{
}
