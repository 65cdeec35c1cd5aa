/// <summary>
/// 小游戏提示框的边框宽度补间（随提示文字宽度变化）
/// </summary>
public class MiniGameTipsTweenFrame : TweenWidth
{
}
