using PrineBex;

/// <summary>
/// 视图：同一时间只显示一个，由 Visitor.View 切换
/// </summary>
public class EgoView : EgoScreen
{
}
