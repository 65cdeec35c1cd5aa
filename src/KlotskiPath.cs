/*
 * One grid cell that holds a reference to the item occupying it; items snap to CenterPosition.
 */
using UnityEngine;

public class KlotskiPath : BaseObject
{
    public EgoPoint2 Index;
    #region 引用设置
    public KlotskiItem inItem;
    [Header("引用设置")]
    public GameObject obstacle;
    public Transform anchorRoot;
    #endregion

    public Vector3 CenterPosition
    {
        get { return transform.localPosition + anchorRoot.localPosition; }
    }
    /// <summary>
    /// This reflects occupancy alone; obstacles are checked by KlotskiMiniGame.CanMove.
    /// </summary>
    public bool CanMoveIn
    {
        get { return inItem == null; }
    }

    public void PutInItem(KlotskiItem item) 
    {
        inItem = item;
    }
    public void PutOutItem()
    {
        inItem = null;
    }
}
