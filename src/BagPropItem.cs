using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 背包中的一个道具：鼠标悬停选中，点击，手柄拖拽.
/// </summary>
public class BagPropItem : EgoNavigationItem, IPointerEnterHandler, IPointerClickHandler
{
    public Image icon;
    public GameObject hoverObj; // 选中时的显示.

    public Action<BagPropItem> selectHandle;
    public Action<BagPropItem> clickHandle;
    public Action<BagPropItem> dragStartHandle;
    public Action<BagPropItem> dragEndHandle;

    private string propId;
    private bool isDraging;
    private Transform dragParent;
    private Transform normalParent;
    private EgoNavigationItem navLeft;
    private EgoNavigationItem navRight;

    public string PropId => propId;

    public bool IsDraging => isDraging;

    /// <summary>
    /// 是否在背包中展示（回收到池里的道具不展示）.
    /// </summary>
    public bool IsShow => gameObject.activeSelf;

    /// <summary>
    /// 拖拽中的坐标（dragParent下的本地坐标）.
    /// </summary>
    public Vector3 CurrentDragPos => transform.localPosition;

    /// <summary>
    /// 切换显示的道具.
    /// </summary>
    public void ChangeProp(string id, Transform dragParent)
    {
        propId = id;
        this.dragParent = dragParent;
        // Leaves a null sprite if nothing is at the configured path.
        icon.sprite = Resources.Load<Sprite>(CSVConfig<PropVO, PropCfg>.Instance.GetData(id).PropPath);
        // Re-synced because a pooled item may get a new prop while it is still hovered.
        hoverObj.SetActive(IsHover);
    }

    /// <summary>
    /// 开始拖拽：移到拖拽层.
    /// </summary>
    public void StartDrag()
    {
        isDraging = true;
        // StopDrag returns the item to this parent, so StartDrag must come first.
        normalParent = transform.parent;
        // worldPositionStays true keeps the item where it is on screen while it moves to the drag
        // layer.
        transform.SetParent(dragParent, true);
        dragStartHandle?.Invoke(this);
    }

    /// <summary>
    /// 停止拖拽：回到背包中的位置.
    /// </summary>
    public void StopDrag()
    {
        isDraging = false;
        // Rejoins the slot's parent and snaps to its origin; the drag position is dropped.
        transform.SetParent(normalParent, false);
        transform.localPosition = Vector3.zero;
        dragEndHandle?.Invoke(this);
    }

    public void DragMove(Vector3 pos)
    {
        transform.localPosition = pos;
    }

    public void SetKeyNav(BagPropItem left, BagPropItem right)
    {
        // Kept separately so SetKeyNavEnable(true) can restore the neighbours after a drag.
        navLeft = left;
        navRight = right;
        this.left = left;
        this.right = right;
    }

    /// <summary>
    /// 拖拽时关闭左右导航.
    /// </summary>
    public void SetKeyNavEnable(bool enable)
    {
        left = enable ? navLeft : null;
        right = enable ? navRight : null;
    }

    protected override void OnHoverChangedHandle(bool justNow)
    {
        base.OnHoverChangedHandle(justNow);
        hoverObj.SetActive(IsHover);
        // selectHandle fires only when hover is gained, not when it is lost.
        if (IsHover)
        {
            selectHandle?.Invoke(this);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Mouse hover goes through the same HoverThis path as controller navigation.
        HoverThis();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        clickHandle?.Invoke(this);
    }
}
