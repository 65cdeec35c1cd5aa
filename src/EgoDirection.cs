/// <summary>
/// 人物朝向
/// </summary>
public enum EgoDirection
{
    /// <summary>
    /// 无动作(默认)
    /// </summary>
    none,

    left,

    right,

    up,

    down,
}
