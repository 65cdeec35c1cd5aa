/// <summary>
/// 关卡中的主角体型控制器，进入关卡时由关卡管理交给主角
/// </summary>
public class HeroSizeControl : BaseObject
{
}
