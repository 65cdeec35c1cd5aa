using PrineBex;

/// <summary>
/// 挂在视图预制体上的脚本
/// </summary>
public class EgoUIView : EgoUIScreen
{
}
