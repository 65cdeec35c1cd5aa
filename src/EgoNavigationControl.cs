/*
 * Keeps a single, lazily created navigation controller that remembers at most one hovered
 * EgoNavigationItem. SetHover and CleanHover replace that item in the field first, then notify the
 * affected item through Internal_HoverStateChanged and raise OnNavigationChanged. Move calls are
 * forwarded to the hovered item's Internal_ methods and do nothing while nothing is hovered.
 * ExitItem lets an item drop the hover without its own hover-state callback being invoked.
 */
using UnityEngine;

/// <summary>
/// Navigation系统统领员
/// </summary>
public class EgoNavigationControl
{
    static EgoNavigationControl instance;
    /// <summary>
    /// 当前导航条目
    /// </summary>
    EgoNavigationItem currentHoverItem;
    public static EgoNavigationControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EgoNavigationControl();
            }
            return instance;
        }
    }

    /// <summary>
    /// 激活其中一个节点
    /// </summary>
    public void SetHover(EgoNavigationItem item)
    {
        // Null is ignored, and hovering the current item again returns early, so neither the item
        // nor listeners get a redundant notification.
        if (item == null)
        {
            return;
        }
        if (IsHover(item))
        {
            return;
        }
        // The previous item is cleared and notified first, so listeners receive two change events
        // when one item replaces another.
        CleanHover();

        currentHoverItem = item;
        HoverItemChanged(item);
    }

    /// <summary>
    /// 清除当前节点
    /// </summary>
    public void CleanHover()
    {
        // The field is set to null before notifying, so the old item's callback sees IsHover
        // return false. The event still fires even when nothing was hovered.
        EgoNavigationItem oldItem = currentHoverItem;
        currentHoverItem = null;

        HoverItemChanged(oldItem);
    }

    /// <summary>
    /// 左移
    /// </summary>
    public void MoveLeft()
    {
        if (currentHoverItem != null)
        {
            currentHoverItem.Internal_MoveLeft();
        }
    }

    /// <summary>
    /// 右移
    /// </summary>
    public void MoveRight()
    {
        if (currentHoverItem != null)
        {
            currentHoverItem.Internal_MoveRight();
        }
    }

    /// <summary>
    /// 上移
    /// </summary>
    public void MoveUp()
    {
        if (currentHoverItem != null)
        {
            currentHoverItem.Internal_MoveUp();
        }
    }

    /// <summary>
    /// 下移
    /// </summary>
    public void MoveDown()
    {
        if (currentHoverItem != null)
        {
            currentHoverItem.Internal_MoveDown();
        }
    }

    public void Move(bool left, bool right, bool up, bool down)
    {
        // Only one direction is applied per call, checked in the order left, right, up, down. For
        // example, if left and up are both true, only MoveLeft runs.
        if (left)
        {
            MoveLeft();
            return;
        }
        if (right)
        {
            MoveRight();
            return;
        }
        if (up)
        {
            MoveUp();
            return;
        }
        if (down)
        {
            MoveDown();
            return;
        }
    }

    public void Move(EgoDirection dir)
    {
        if (currentHoverItem != null)
        {
            currentHoverItem.Internal_Move(dir);
        }
    }

    void HoverItemChanged(EgoNavigationItem item)
    {
        if (item != null)
        {
            item.Internal_HoverStateChanged();
        }
        NotifityNavigationChanged();
    }

    /// <summary>
    /// Clears the hover only if the given item is the hovered one. Unlike CleanHover, it skips
    /// Internal_HoverStateChanged.
    /// </summary>
    public void ExitItem(EgoNavigationItem item)
    {
        if (IsHover(item))
        {
            currentHoverItem = null;
            NotifityNavigationChanged();
        }
    }

    public delegate void NavigationChanged();
    public NavigationChanged OnNavigationChanged;

    void NotifityNavigationChanged()
    {
        if (OnNavigationChanged != null)
        {
            OnNavigationChanged();
        }
    }

    /// <summary>
    /// 是否是当前Item
    /// </summary>
    public bool IsHover(EgoNavigationItem item)
    {
        if (item == null)
        {
            return false;
        }
        return currentHoverItem == item;
    }

    /// <summary>
    /// 获取当前指引物体
    /// </summary>
    public T GetHoverItem<T>() where T : UnityEngine.Object
    {
        if (currentHoverItem == null)
        {
            return null;
        }
        return currentHoverItem.GetComponent<T>();
    }

    public EgoNavigationItem CurrentHoverItem
    {
        get{
            return currentHoverItem;
        }
    }
}
