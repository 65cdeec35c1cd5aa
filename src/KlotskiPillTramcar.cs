/*
 * A piece occupying two cells, leftPath and rightPath. MoveTo claims both cells and stores their
 * midpoint. While dragged, the piece follows the finger on x only, shifted by fakeOffset. On
 * release, or on GoBackCenter, it returns to the stored midpoint, tweened over goBackTime or
 * instantly.
 */
using DG.Tweening;
using UnityEngine;

public class KlotskiPillTramcar : KlotskiItem
{
    #region 线路设置

    public float goBackTime = 0.2f;

    #endregion
    public Vector2 fakeOffset = Vector2.zero;

    /// <summary>
    /// Midpoint of the two occupied cells' centers; for example, (0,0) and (1,0) give (0.5,0).
    /// </summary>
    public Vector3 _centerPosition;
    #region 引用
    public KlotskiPath leftPath;
    public KlotskiPath rightPath;

    #endregion


    protected override void OnDragMove(Vector2 movePos)
    {
        transform.SetX(movePos.x + fakeOffset.x);
    }

    protected override void OnDragEnd(Vector2 endPos)
    {
        GoBackCenter(true);
    }

    public void MoveTo(KlotskiPath leftPath, KlotskiPath rightPath)
    {
        // Both old cells are freed before both new ones are claimed, so a cell shared by the old
        // and new pairs ends up still holding this item.
        this.leftPath?.PutOutItem();
        this.rightPath?.PutOutItem();
        this.leftPath = leftPath;
        this.rightPath = rightPath;
        this.leftPath?.PutInItem(this);
        this.rightPath?.PutInItem(this);
        _centerPosition = (leftPath.CenterPosition + rightPath.CenterPosition) / 2;
    }

    public bool OnTopOfPathByIndex(Vector2 pathIndex)
    {
        // The casts truncate, so 2.7 compares as 2.
        int x = (int)pathIndex.x;
        int y = (int)pathIndex.y;
        if (leftPath.Index.IntX == x && leftPath.Index.IntY == y)
        {
            return true;
        }
        if (rightPath.Index.IntX == x && rightPath.Index.IntY == y)
        {
            return true;
        }
        return false;
    }

    public void GoBackCenter(bool useEffect)
    {
        if (useEffect)
        {
            transform.DOLocalMove(_centerPosition, goBackTime);
        }
        else
        {
            transform.localPosition = _centerPosition;
        }
    }
}
