using UnityEngine;

/// <summary>
/// 导航条目：由 EgoNavigationControl 切换 hover，按方向移到相邻条目
/// </summary>
public class EgoNavigationItem : BaseObject
{
    [Header("EgoNavigationItem")]
    public EgoNavigationItem left;
    public EgoNavigationItem right;
    public EgoNavigationItem up;
    public EgoNavigationItem down;

    /// <summary>
    /// 是否是当前 hover 的条目
    /// </summary>
    public bool IsHover => Visitor.Navigation.IsHover(this);

    /// <summary>
    /// hover 到自己
    /// </summary>
    public void HoverThis()
    {
        Visitor.Navigation.SetHover(this);
    }

    internal void Internal_MoveLeft()
    {
        MoveTo(left);
    }

    internal void Internal_MoveRight()
    {
        MoveTo(right);
    }

    internal void Internal_MoveUp()
    {
        MoveTo(up);
    }

    internal void Internal_MoveDown()
    {
        MoveTo(down);
    }

    /// <summary>
    /// Values other than the four directions are ignored.
    /// </summary>
    internal void Internal_Move(EgoDirection dir)
    {
        switch (dir)
        {
            case EgoDirection.left:
                Internal_MoveLeft();
                break;
            case EgoDirection.right:
                Internal_MoveRight();
                break;
            case EgoDirection.up:
                Internal_MoveUp();
                break;
            case EgoDirection.down:
                Internal_MoveDown();
                break;
        }
    }

    /// <summary>
    /// 该方向没有相邻条目时 hover 不动
    /// </summary>
    void MoveTo(EgoNavigationItem item)
    {
        if (item != null)
        {
            item.HoverThis();
        }
    }

    internal void Internal_HoverStateChanged()
    {
        // This path always passes true.
        OnHoverChangedHandle(true);
    }

    /// <summary>
    /// hover 改变，justNow 为 true 时是刚刚发生的变化
    /// </summary>
    protected virtual void OnHoverChangedHandle(bool justNow)
    {
    }
}
