/// <summary>
/// Values start at 1, so a zero (default) value matches no member.
/// </summary>
public enum AchievementType
{
    Normal      = 1,    // 普通
    Hide        = 2,    // 隐藏
}
