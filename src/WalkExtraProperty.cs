/// <summary>
/// 行走的附加属性
/// </summary>
public class WalkExtraProperty
{
    /// <summary>
    /// 到达后停止行走
    /// </summary>
    public bool stopWalkingWhenFinish = true;
    /// <summary>
    /// 行走时的强制朝向，none 时按行走方向
    /// </summary>
    public EgoDirection forceFace;
}
