/*
 * Grid path-drawing puzzle: DragAreaF0A turns pointer and drag positions into world positions and
 * passes them to GameF0A. GameF0A keeps an ordered path of cells that starts at the list's head
 * item. A press or drag move onto an empty cell one step up, down, left or right of the path's end
 * marks that cell full and appends it. Moving onto a cell already in the path cuts the path back
 * to that cell and empties the cells removed. After every change the lines between path cells are
 * redrawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class DragAreaF0A : EgoDragArea
{
    public GameF0A game;

    protected override void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
    {
        base.OnDragBeginHandle(fingerPos, startPos);

        Vector2 pos = GetWorldPos(fingerPos);
        // Begin and move positions are clamped to the area before use, while the end position is
        // passed on unclamped.
        RestricInRect(ref pos);
        
        game.DragBegin(pos);
    }

    protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
    {
        base.OnDragMoveHandle(fingerPos, delta);

        Vector2 pos = GetWorldPos(fingerPos);
        RestricInRect(ref pos);
        
        game.DragMove(pos);
    }

    protected override void OnDragEndHandle(Vector2 fingerPos)
    {
        base.OnDragEndHandle(fingerPos);
        game.DragEnd(GetWorldPos(fingerPos));
    }

    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        // Only a left-button press starts a selection, so other buttons do not add cells.
        if (IsLeftMouse(eventData))
        {
            var pos = eventData.position;
            game.OnPress(GetWorldPos(pos));
        }
    }
}

public class GameF0A : BaseObject
{
    [System.Serializable]
    public class Cfg
    {
        public StateF0A.ItemType[] itemTypes;
    }

    /// <summary>
    /// Selected by gameIndex, which must be a valid index into this array.
    /// </summary>
    public Cfg[] cfgs;

    public DrawLine drawLine;

    public ItemListF0A itemList;
    public DragAreaF0A dragArea;

    public int gameIndex;

    private Cfg _selectCfg;

    private bool isDraging;
    protected override void OnStart()
    {
        base.OnStart();
        _selectCfg = cfgs[gameIndex];
        UpdateCfg(_selectCfg);
    }

    private void UpdateCfg(Cfg cfg)
    {
        // Clearing the path before rebuilding means the new grid's head item becomes the only path
        // entry.
        currentItems.Clear();
        itemList.itemTypes = cfg.itemTypes;
        itemList.ReCreat();
        
        currentItems.Add(itemList.HeadItem);
    }

    /// <summary>
    /// Also reachable from the Inspector context menu to rebuild the grid for the current
    /// gameIndex.
    /// </summary>
    [ContextMenu("UpdateCfg")]
    public void UpdateCfg()
    {
        var cfg = cfgs[gameIndex];
        UpdateCfg(cfg);
    }

    private List<StateF0A> currentItems = new List<StateF0A>();

    /// <summary>
    /// Draws one white segment between each pair of neighbouring path cells, so a path of 3 cells
    /// gives 2 segments; old lines are cleaned first.
    /// </summary>
    void UpdateLine(List<StateF0A> items)
    {
        if (items == null)
        {
            return;
        }

        drawLine.Clean();
        List<DrawLineVO> list = new List<DrawLineVO>();
        for (int i = 1; i < items.Count; i++)
        {
            var item1 = items[i - 1];
            var item2 = items[i];
            DrawLineVO vo = new DrawLineVO();
            vo.from = item1.child.transform.position;
            vo.to = item2.child.transform.position;
            vo.color = Color.white;
            list.Add(vo);
        }
        
        drawLine.DrawByPoints(list);
    }

    public void OnPress(Vector3 pos)
    {
        CheckAndAddItem(pos);
    }

    public void DragBegin(Vector3 pos)
    {
    }

    public void DragMove(Vector3 pos)
    {
        CheckAndAddItem(pos);
    }

    public void DragEnd(Vector3 pos)
    {
    }

    /// <summary>
    /// 检查并添加item
    /// </summary>
    void CheckAndAddItem(Vector3 pos)
    {
        if (currentItems.Count == 0)
        {
            return;
        }

        var index = itemList.GetIndexByPosition(pos, true);
        var item = itemList.GetSelctItem(index);
        if (item == null)
        {
            return;
        }

        // 如果目标已经被添加，后退直到目标为止
        if (currentItems.IndexOf(item) != -1)
        {
            // The cell at the path's end is caught here too, which leaves the path unchanged.
            BackTo(ref currentItems, item);
            return;
        }

        // Offsets are measured from the path's last cell. With the last cell at (2,3), the cell
        // (3,3) gives offsets 1 and 0 and passes, (3,4) is diagonal and (4,3) is too far.
        var lastIndex = currentItems[currentItems.Count - 1].currentIndex;

        int xOffset = Mathf.Abs(index.IntX - lastIndex.IntX);
        int yOffset = Mathf.Abs(index.IntY - lastIndex.IntY);

        // 如果是对角线，不做任何添加
        if (xOffset == 1 && yOffset == 1)
        {
            return;
        }

        // 如果距离大于1,不做任何添加
        if (xOffset > 1 || yOffset > 1)
        {
            return;
        }

        // 如果不满足以上条件，全行了，可以添加了
        // 必须为可用格子
        if (item.itemType != StateF0A.ItemType.empty)
        {
            return;
        }
        item.ChangeType(StateF0A.ItemType.full, true);
        currentItems.Add(item);
        UpdateLine(currentItems);
    }

    /// <summary>
    /// 后退到目标位置
    /// </summary>
    /// <param name="itemList"></param>
    /// <param name="item"></param>
    void BackTo(ref List<StateF0A> itemList, StateF0A item)
    {
        if (itemList.Count == 0)
        {
            return;
        }

        // Already at the target, so there is nothing to remove.
        if (item == itemList[itemList.Count - 1])
        {
            return;
        }
        
        // Ends because the caller has found item in the list. For a path A, B, C, D backing to B,
        // D and then C are emptied and removed.
        while (true)
        {
            var last = itemList[itemList.Count - 1];
            if (last == item)
            {
                break;
            }
            last.ChangeType(StateF0A.ItemType.empty);
            currentItems.Remove(last);
        }
        UpdateLine(currentItems);
    }
}
