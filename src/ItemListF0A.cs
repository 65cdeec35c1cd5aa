/*
 * Grid list that assigns each created cell a type from itemTypes in creation order. It names cells
 * by coordinates and order, records the last full cell as the head item, and counts the cells that
 * are not disabled. ReadyCreat resets the counters so each rebuild starts from the first type.
 */
using UnityEngine;

public class ItemListF0A : EgoInstanceList<StateF0A>
{
    /// <summary>
    /// 类型集合
    /// </summary>
    public StateF0A.ItemType[] itemTypes;

    /// <summary>
    /// 头部item
    /// </summary>
    private StateF0A headItem;

    /// <summary>
    /// index
    /// </summary>
    private int index = 0;

    /// <summary>
    /// 可用item的总数
    /// </summary>
    private int emptyCount;
    
    

    protected override void ReadyCreat()
    {
        base.ReadyCreat();
        // Without this reset a rebuild would continue from the previous run's type position and
        // counts.
        index = 0;
        emptyCount = 0;
        headItem = null;
    }
    

    protected override void CreatComplete()
    {
        base.CreatComplete();
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);
        var item = obj.GetComponent<StateF0A>();
        // A cell at x = 2, y = 1 created seventh gets the name 2_1(6).
        item.child.name = x + "_" + y + "(" + index + ")";
        item.currentIndex = new EgoPoint2(x, y);

        // Cells beyond the end of itemTypes keep whatever type they already had and are not
        // counted.
        if (index <= itemTypes.Length - 1)
        {
            var type = itemTypes[index];
            if (type == StateF0A.ItemType.full)
            {
                // If several cells are full, the last one created becomes the head.
                headItem = item;
            }

            if (type != StateF0A.ItemType.disable)
            {
                // Counts empty and full cells; with the types full, empty, disable the count is 2.
                emptyCount++;
            }
            item.ChangeType(type);
        }
        index++;
    }
    
    public StateF0A GetSelctItem(EgoPoint2 index)
    {
        // The point's coordinates are cast to int before the lookup.
        return GetGameObject((int)index.x, (int)index.y);
    }

    public StateF0A GetSelctItem(int x, int y)
    {
        return GetGameObject(x, y);
    }

    public StateF0A HeadItem => headItem;

    public int EmptyCount => emptyCount;
}
