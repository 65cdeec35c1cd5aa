/*
 * Maps the depth child's sorting order onto a SortingGroup. It uses the assigned group or, when
 * none is set, looks one up on the same GameObject on first access and caches it in the field.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SortingGroupDepthChild : DepthChild
{
    public SortingGroup sortingGroup;

    public override int SortingOrder
    {
        get
        {
            return SortingGroup.sortingOrder;
        }
        set
        {
            SortingGroup.sortingOrder = value;
        }
    }
    private SortingGroup SortingGroup
    {
        get
        {
            if(sortingGroup == null)
            {
                sortingGroup = GetComponent<SortingGroup>();
            }

            return sortingGroup;
        }
    }
}
