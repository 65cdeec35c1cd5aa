/// <summary>
/// 可调整渲染顺序的子物体
/// </summary>
public abstract class DepthChild : BaseObject
{
    public abstract int SortingOrder { get; set; }
}
