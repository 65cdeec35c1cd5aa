/*
 * Line nodes form a doubly linked chain, and each node occupies one KlotskiPath cell. Only nodes
 * with canDragMove can start a move. Moving one shifts every other node into the cell its
 * neighbour just left, then redraws the segments along the chain. During a drag the node follows
 * the finger, and on release it tweens back to its cell's center.
 */
using DG.Tweening;
using UnityEngine;

public class KlotskiLineNode : KlotskiItem
{
    #region 线路設定

    public bool canDragMove;
    #endregion

    #region 引用设置
    public KlotskiPath connectPath;
    public KlotskiLineNode previous;
    public KlotskiLineNode next;
    public GameObject headGo;
    public Transform segment;
    #endregion

    /// <summary>
    /// Yields (-1, -1) while the node is not connected to any cell.
    /// </summary>
    public virtual EgoPoint2 Index
    {
        get { return connectPath?.Index ?? new EgoPoint2(-1f, -1f); }
    }

    /// <summary>
    /// 将自己移动到目标index 
    /// 运用链表的连锁反应
    /// </summary>
    /// <param name="path"></param>
    public void MoveTo(KlotskiPath path)
    {
        if(!canDragMove)
        {
            return;
        }
        // The old cell is handed to the neighbour, so the chain follows like a snake. For example,
        // with A, B and C on cells 1, 2 and 3, moving C to 4 puts B on 3 and A on 2.
        KlotskiPath curPath = connectPath;
        ReconnectPath(path);
        // A node with a previous link pushes the chain backward; the head, which has none, pushes
        // it forward through next.
        if (previous != null)
        {
            previous.LinkMovePrevious(curPath);
            RefreshLinePrevious();
        }
        else if (next != null)
        {
            next.LinkMoveNext(curPath);
            RefreshLineNext();
        }
    }

    private void LinkMovePrevious(KlotskiPath path)
    {
        if (path == null)
        {
            return;
        }
        // A null path stops the chain. This happens when the neighbour had no cell yet, which is
        // how replay lays nodes out one at a time.
        KlotskiPath curPath = connectPath;  
        ReconnectPath(path);
        RefreshNode();

        if (previous != null)
        {
            previous.LinkMovePrevious(curPath);
        }
    }
    private void LinkMoveNext(KlotskiPath path)
    {
        if (path == null)
        {
            return;
        }
        KlotskiPath curPath = connectPath;
        ReconnectPath(path);
        RefreshNode();

        if (next != null)
        {
            next.LinkMoveNext(curPath);
        }
    }

    //=====================辅助函数=====================
    public void ReconnectPath(KlotskiPath path)
    {
        // The old cell is freed before the new one is claimed; passing null only frees it.
        connectPath?.PutOutItem();
        connectPath = path;
        connectPath?.PutInItem(this);
    }
    public void RefreshNode()
    {
        // Snaps to the cell center, and shows the head object only on draggable end nodes.
        transform.localPosition = connectPath.CenterPosition;
        headGo.SetActive(canDragMove);
    }
    private void RefreshLinePrevious()
    {
        if(previous == null) 
        {
            return;
        }
        // Each segment belongs to the earlier node of a pair, so it is redrawn from previous
        // toward this before walking further back.
        RefreshLineSegment(previous, this);
        previous.RefreshLinePrevious();
    }
    private void RefreshLineNext()
    {
        if (next == null)
        {
            return;
        }
        RefreshLineSegment(this, next);
        next.RefreshLineNext();
    }

    // =====================觸發函數=====================
    protected override void OnDragStart(Vector2 startPos)
    {
        Visitor.Audio.Sound.Play("KlotskiGame_DragStart");
    }
    protected override void OnDragMove(Vector2 movePos)
    {
        if (!canDragMove)
        {
            return;
        }
        transform.position = movePos;
        UpdateLineHead();
    }
    protected override void OnDragEnd(Vector2 endPos)
    {
        // Tweens back to the cell center, redrawing the segment on each tween step.
        transform.DOLocalMove(connectPath.CenterPosition, 0.2f).OnUpdate(UpdateLineHead);
        Visitor.Audio.Sound.Play("KlotskiGame_DragEnd");
    }

    public void UpdateLineHead()
    {
        // The tail redraws its previous node's segment toward itself; any other node redraws its
        // own segment toward next.
        if (next == null)
        {
            RefreshLineSegment(previous, this);
        }
        else
        {
            RefreshLineSegment(this, next);
        }
    }

    public void UpdateLine()
    {
        // Draws this node's segment toward next, or toward previous when there is no next.
        RefreshLineSegment(this, next == null ? previous : next);
    }

    private static void RefreshLineSegment(KlotskiLineNode selfNode, KlotskiLineNode linkNode)
    {
        // Scale is the distance divided by 1.38 and the angle is the direction. For example, dir
        // (0, 2.76) gives scale 2 and angle 90.
        Vector2 dir = linkNode.transform.localPosition - selfNode.transform.localPosition;
        dir /= 1.38f;
        selfNode.segment.SetLocalScaleX(Mathf.Sqrt(dir.x * dir.x + dir.y * dir.y));
        selfNode.segment.SetLocalAngleZ(AngleBetweenVectors(dir));
    }

    private static float AngleBetweenVectors(Vector2 direction)
    {
        // Measured counterclockwise from the +x axis, in degrees from -180 to 180.
        return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
    }
}
