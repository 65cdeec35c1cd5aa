/*
 * Grid list of C19Item that builds a cell only where the state mask is true, counts each built
 * cell in Count, and names its object by flattened index and grid position.
 */
using UnityEngine;

public class C19List : EgoInstanceList<C19Item>
{
    #region param

    public bool[] state;

    #endregion

    #region property

    public C19Item[,] Instances => instances;

    public int Count { get; set; }
    #endregion

    #region ego LifeCycle

    protected override void OnCreat(int x, int y)
    {
        var index = ExchangeIndex(x, y);
        //任务条件设定参数，保证数量正确
        if (state.Length > index && state[index])
        {
            // Indexes past the end of state count as false, so a short mask leaves the rest of the
            // grid empty.
            base.OnCreat(x, y);
        }
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);
        obj.name = $"{ExchangeIndex(x, y)}_({x}, {y})";
        // Count is never reset in this class, so a rebuild adds onto the previous total.
        Count++;
    }

    #endregion
}
