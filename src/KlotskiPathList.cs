/*
 * Grid of KlotskiPath cells; each cell gets its index, name and obstacle state when set.
 */
using System.Collections.Generic;
using UnityEngine;

public class KlotskiPathList : EgoInstanceList<KlotskiPath>
{
    public List<bool> states;

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);
        int index = ExchangeIndex(x, y);
        var path = instances[x, y];
        // The obstacle is active only when the flat index lies within states and that entry is
        // false; indices past the list stay open.
        path.obstacle.SetActive((index < states.Count && !states[index]));
        path.anchorRoot.name = $"{index} ({x}_{y})";
        path.Index = new EgoPoint2(x, y);
    }
}
