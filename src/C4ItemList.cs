/*
 * Builds the grid of pieces from per-column colour, offset and answer lists, skips cells with no
 * colour, and keeps the grid's occupancy in step as pieces move. Green pieces move right and red
 * ones left, either one step into an empty cell or by jumping over one occupied cell into an empty
 * one beyond it. Each finished move calls CheckRight, which unlocks the game once every piece sits
 * in its answer column.
 */
using System.Collections.Generic;
using UnityEngine;

public class C4ItemList : EgoInstanceList<C4GameItem>
{
    /// <summary>
    /// 字段 列，从左到右，颜色数组，0为不创建
    /// </summary>
    public List<C4GameItem.ItemColor> itemColors;

    /// <summary>
    /// 字段 列，从左到右，移动offset数组，不影响计算格子的index，仅影响显示位置
    /// </summary>
    public List<float> itemOffsets;

    /// <summary>
    /// 字段 列，从左到右，答案数组，对应格子应该到达的row
    /// </summary>
    public List<int> answerIndexs;

    public C4MiniGame game;

    List<C4GameItem> allItems = new List<C4GameItem>();
    protected override void ReadyCreat()
    {
        base.ReadyCreat();
        // Cleared before each build so a rebuild does not keep pieces from the previous one.
        allItems.Clear();
    }
    protected override void OnCreat(int x, int y)
    {
        int dataIndex = ExchangeIndex(x, y);
        // Cells past the end of the colour list, or set to None, get no piece.
        if (dataIndex > itemColors.Count - 1)
        {
            return;
        }
        if (itemColors[dataIndex] == C4GameItem.ItemColor.None)
        {
            return;
        }
        base.OnCreat(x, y);
    }
    protected override void IsCreated(GameObject obj, int x, int y)
    {
        base.IsCreated(obj, x, y);
        int dataIndex = ExchangeIndex(x, y);
        C4GameItem.ItemColor color = itemColors[dataIndex];
        int answer = answerIndexs[dataIndex];
        C4GameItem item = obj.GetComponent<C4GameItem>();
        item.Init(color, answer);
        item.MoveTo(new EgoPoint2(x, y), GetPositionWithOffset(x, y));
        allItems.Add(item);
    }
    Vector3 GetPositionWithOffset(int x, int y)
    {
        int dataIndex = ExchangeIndex(x, y);
        Vector3 pos = GetLocalPosition(x, y);
        if (dataIndex > itemOffsets.Count - 1)
        {
            return pos;
        }
        float offset = itemOffsets[dataIndex];
        pos.x += offset;
        return pos;
    }

    public void OnUnlock()
    {
        foreach (var item in allItems)
        {
            item.Unlock();
        }
    }
    public void CheckRight()
    {
        foreach (var item in allItems)
        {
            // One piece out of place ends the check; an empty list passes and unlocks.
            if (item.IsRight() == false)
            {
                return;
            }
        }
        game.UnLock();
    }
    public void Move(C4GameItem item)
    {
        EgoPoint2 currentIndex = item.CurrentIndex;
        EgoDirection direction =item.itemColor == C4GameItem.ItemColor.Green ? EgoDirection.right : EgoDirection.left;
        EgoPoint2 toIndex = GetPointByDirection(currentIndex, direction);
        if (CheckOutSide(toIndex))
        {
            CanNotMove(item);
            return;
        }

        if (GetGameObject(toIndex) == null)
        {
    
            MoveInto(item, toIndex);
            return;
        }

        // Example: a green piece at column 1, with column 2 occupied and column 3 empty, jumps to
        // column 3; if column 3 is taken or outside the grid, it shakes instead.
        EgoPoint2 nextIndex = GetPointByDirection(toIndex, direction);
        if (CheckOutSide(nextIndex))
        {
            CanNotMove(item);
            return;
        }

        if (GetGameObject(nextIndex) == null)
        {
            MoveInto(item, nextIndex,true);
            return;
        }

        CanNotMove(item);
    }
    void MoveInto(C4GameItem item, EgoPoint2 index,bool isJump = false)
    {
        // Occupancy is updated before the tween starts, so a click during the animation already
        // sees the new layout.
        SetGameObject(null, item.CurrentIndex);
        SetGameObject(item.gameObject, index);
        item.MoveTo(index, GetPositionWithOffset(index.IntX, index.IntY), true,isJump);
    }

    void CanNotMove(C4GameItem item)
    {
        item.PlayCanNotMoveEffect();
    }

}
