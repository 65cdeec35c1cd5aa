using UnityEngine;

/// <summary>
/// 拖放区域示例：allow 类型的区域可以放入一个 DragItemSample，forbid 类型的不容许放入
/// </summary>
public class DragAreaSample : BaseObject
{
    public enum AreaType
    {
        allow,
        forbid
    }

    public AreaType areaType;

    /// <summary>
    /// 放入物体的位置，为空时放在区域自身的位置
    /// </summary>
    public Transform putAnchor;

    /// <summary>
    /// 不容许放入时显示
    /// </summary>
    public GameObject forbidView;

    private DragItemSample _item;

    /// <summary>
    /// 按 areaType 刷新显示
    /// </summary>
    public void UpdateProperty()
    {
        forbidView.SetActive(areaType == AreaType.forbid);
    }

    /// <summary>
    /// 是否允许放入
    /// </summary>
    public bool IsAllowIn()
    {
        return areaType == AreaType.allow && _item == null;
    }

    /// <summary>
    /// 放入物体：物体先离开原来的区域
    /// </summary>
    public void MoveIn(DragItemSample item)
    {
        item.OwnerMoveOut();
        _item = item;
        item.SetOwner(this);
    }

    /// <summary>
    /// 物体离开
    /// </summary>
    public void MoveOut()
    {
        _item = null;
    }
}
