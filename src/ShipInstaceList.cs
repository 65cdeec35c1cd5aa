/*
 * Grid of drag areas that gives each created area the next entry of typeList, in creation order,
 * and then has it update its properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipInstaceList : EgoInstanceList<DragAreaSample>
{

    // 用于配置方便
    public DragAreaSample.AreaType[] typeList;

    private int curIndex;

    protected override void ReadyCreat()
    {
        base.ReadyCreat();
        // Restarting at 0 keeps each rebuild aligned with the start of typeList.
        curIndex = 0;
    }

    protected override void IsCreated(GameObject obj, int x, int y)
    {
        base.IsCreated(obj, x, y);
        
        var dragOut = GetGameObject(x, y);
        // typeList needs at least one entry per created cell, or indexing past its end throws.
        dragOut.areaType = typeList[curIndex];
        dragOut.UpdateProperty();
        curIndex++;
    }
}
