/*
 * Exposes the sorting order of a Spine skeleton's renderer as the depth child's sorting order,
 * reading and writing it directly on the renderer fetched at awake.
 */
using Spine.Unity;
using UnityEngine;
public class SKDepthChild : DepthChild
{
    public SkeletonAnimation skAnim;
    private Renderer skRender;

    protected override void OnAwake()
    {
        base.OnAwake();

        skRender = skAnim.GetComponent<Renderer>();
    }

    public override int SortingOrder 
    {
        get { return skRender.sortingOrder; }
        set { skRender.sortingOrder = value; }
    }
}
