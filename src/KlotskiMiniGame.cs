/*
 * Runs a grid sliding puzzle. On awake it builds the cell grid from data.pathStates and one linked
 * chain of line nodes per data line. On showing or replay, it places the two-cell pill tramcar at
 * pillStartPos and lays each line out from its points. Drag events from dragArea pick the item in
 * the cell under the finger. Line ends step one cell at a time into free cells without obstacles,
 * and the tramcar steps horizontally by whole cells. Releasing the tramcar on a cell at
 * pillExitPos unlocks the game, after which drags are ignored.
 */
using DG.Tweening;
using PrineBex.Asset;
using PrineBex.RenderCamera;
using PrineBex.Event;
using PrineBex.Sound;
using PrineBex.Tween;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 滑块移动
/// 滑块在网格中进行单位移动，需要移到某个特点的位置完成任务
/// </summary>
public class KlotskiMiniGame : BaseMiniGame
{
    #region 華容道設定
    [Header("华容道")]
    [Space]

    [Header("Size")]
    public Vector2 size = new Vector2(1, 1);
    [Header("Space")]
    public Vector2 space = new Vector2(0.1f, 0.1f);

    [Space]
    public Vector2 pillStartPos;
    public Vector2 pillExitPos;
    #endregion

    #region 引用設定
    public KlotskiPathList pathList;
    public KlotskiDragArea dragArea;
    public KlotskiMiniGameData data;
    public KlotskiPillTramcar pillTramcar;
    public EgoPlayTween unLockEffect;

    public GameObject lineNodePrefab;
    public Transform lineNodeParent;

    /// <summary>
    /// Holds one head per data line, in the same order as data.Lines; RecoverLine pairs them by
    /// index.
    /// </summary>
    private List<KlotskiLineNode> _lineHeads = new List<KlotskiLineNode>();
    #endregion

    #region 運行期間主要參數設定
    /// <summary>
    /// Set at drag start, and null when the touched cell is empty; cleared at drag end.
    /// </summary>
    private KlotskiItem _dragItem;
    #endregion


    #region MonoBehaviour
    protected override void OnEnable()
    {
        base.OnEnable();
        // These are removed in OnDisable, so a disabled game receives no drag events and
        // re-enabling does not subscribe twice.
        dragArea.OnBeginHandle += OnDragStart;
        dragArea.OnMoveHandle += OnDragMove;
        dragArea.OnEndHandle += OnDragEnd;
    }

    

    protected override void OnDisable()
    {
        dragArea.OnEndHandle -= OnDragEnd;
        dragArea.OnMoveHandle -= OnDragMove;
        dragArea.OnBeginHandle -= OnDragStart;

        base.OnDisable();
    }

    #endregion

    protected override void OnUnlockHandle()
    {
        base.OnUnlockHandle();
        unLockEffect.PlayForward();
        Visitor.Audio.Sound.Play("KlotskiGame_PillExit");
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        // states is assigned before ReCreat, because KlotskiPathList.SetGameObject reads it to set
        // each cell's obstacle.
        pathList.states = data.pathStates;
        pathList.ReCreat();

        foreach (KlotskiLine line in data.Lines)
        {
            CreateLine(line);
        }
    }

    protected override void OnShowingHandle()
    {
        base.OnShowingHandle();
        OnReplay();
    }

    private void CreateLine(KlotskiLine line)
    {
        // Builds points.Length nodes, and at least one even when points is empty. The first and
        // last nodes are draggable, and the last hides its segment since it has no next. For 3
        // points the result is head, middle and tail.
        KlotskiLineNode lastNode = EgoTool.Instance(lineNodePrefab, lineNodeParent).GetComponent<KlotskiLineNode>();
        lastNode.canDragMove = true;
        _lineHeads.Add(lastNode);
        for (int i = 1; i < line.points.Length; i++)
        {
            KlotskiLineNode cur = EgoTool.Instance(lineNodePrefab, lineNodeParent).GetComponent<KlotskiLineNode>();
            cur.previous = lastNode;
            lastNode.next = cur;
            lastNode = cur;
        }
        lastNode.canDragMove = true;
        lastNode.segment.gameObject.SetActive(false);
    }

    #region Replay

    protected override void OnReplayHandle()
    {
        base.OnReplayHandle();
        OnReplay();
    }

    void OnReplay()
    {
        // Placing the tramcar first marks its two cells occupied, so MoveLineNodeTo's CanMoveIn
        // check keeps line nodes out of them.
        RecoverPillTramcarTo(pillTramcar, pillStartPos);

        RecoverLine();
        RecoverPillTramcarTo(pillTramcar, pillStartPos);
    }

    private void RecoverLine()
    {
        // Every node releases its cell first, so no stale occupancy blocks the new layout.
        foreach (var head in _lineHeads)
        {
            for (KlotskiLineNode cur = head; cur != null; cur = cur.next)
            {
                cur.ReconnectPath(null);
            }
        }
        // For points p0, p1 and p2, the head moves to each in turn and the chain trails behind.
        // The head ends on p2, the middle node on p1 and the tail on p0. An occupied point is
        // skipped, which leaves the trailing nodes one shift short.
        for (int i = 0; i < _lineHeads.Count; i++)
        {
            KlotskiLine input = data.Lines[i];
            KlotskiLineNode head = _lineHeads[i];
            foreach (var point in input.points)
            {
                MoveLineNodeTo(head, point);
            }
            // MoveTo positions only the followers, so the head is snapped to its cell here.
            head.RefreshNode();
            head.UpdateLine();
        }
    }
    private void MoveLineNodeTo(KlotskiLineNode item, Vector2 index)
    {
        KlotskiPath path = pathList.GetGameObject((EgoPoint2)index);
        if (!path.CanMoveIn)
        {
            // Occupied target cells are skipped without moving anything.
            return;
        }
        item.MoveTo(path);
    }
    private void RecoverPillTramcarTo(KlotskiPillTramcar item, Vector2 index)
    {
        // The tramcar spans two cells half an index apart. When index and index + 0.5 map to the
        // same cell, the left cell is looked up at index - 0.5 instead.
        Vector2 singleIndex = new Vector2(0.5f, 0);
        KlotskiPath leftPath = pathList.GetGameObject((EgoPoint2)index);
        KlotskiPath rightPath = pathList.GetGameObject((EgoPoint2)(index + singleIndex));
        if(leftPath == rightPath)
        {
            leftPath = pathList.GetGameObject((EgoPoint2)(index - singleIndex));
        }
        item.MoveTo(leftPath, rightPath);
        // Snaps instantly, with no tween.
        item.GoBackCenter(false);
    }
    #endregion

    private void OnDragStart(Vector2 startPos)
    {
        if (IsUnlock)
        {
            return;
        }
        // An empty cell leaves _dragItem null, and later moves then do nothing.
        EgoPoint2 index = pathList.GetIndexByPosition(startPos, false);
        _dragItem = pathList.GetGameObject(index).inItem;
    }
    private void OnDragMove(Vector2 pos)
    {
        if (IsUnlock)
        {
            return;
        }
        if (_dragItem == null)
        {
            return;
        }
        // Dispatches on the runtime type; other item types are ignored.
        switch (_dragItem)
        {
            case KlotskiLineNode lineNode:
                DragLineNode(lineNode, pos);
                break;
            case KlotskiPillTramcar tramcar:
                DragPillTramcar(tramcar, pos);
                break;
        }
        
    }
    private void OnDragEnd(Vector2 endPos)
    {
        if (IsUnlock)
        {
            return;
        }
        // The item settles first, and then the exit check reads the tramcar's current cells.
        _dragItem?.DragEnd(endPos);
        // True when either of the tramcar's two cells has the index pillExitPos.
        if (_dragItem is KlotskiPillTramcar tramcar && tramcar.OnTopOfPathByIndex(pillExitPos))
        {
            UnLock();
        }
        _dragItem = null;
    }

    private void DragLineNode(KlotskiLineNode lineNode, Vector2 pos)
    {
        // Compares the node's cell with the cell under the finger. In the same cell the node just
        // follows the finger, and any jump over one cell on either axis is ignored.
        EgoPoint2 curIndex = lineNode.Index;
        EgoPoint2 floatToIndex = pathList.GetFloatIndexByPosition(pos);
        int distanceX = floatToIndex.IntX - curIndex.IntX;
        int distanceY = floatToIndex.IntY - curIndex.IntY;

        if (distanceX == 0 && distanceY == 0)
        {
            lineNode.DragMove(pos);
            return;
        }
        int disAbsX = Mathf.Abs(distanceX);
        int disAbsY = Mathf.Abs(distanceY);

        if (disAbsX > 1 || disAbsY > 1)
        {
            return;
        }
        // A diagonal step is turned into a horizontal step, or a vertical one if that is blocked.
        // For example, a node at (2,3) with the finger at (3,4) tries the right neighbour of
        // (2,3), then the one below it.
        if (disAbsX == 1 && disAbsY == 1)
        {
            if (!FixToIndexX(distanceX, curIndex, ref floatToIndex)
                && !FixToIndexY(distanceY, curIndex, ref floatToIndex))
            {
                return;
            }
        }

        // The target must exist, be unoccupied and have no active obstacle. A neighbouring node's
        // cell counts as occupied, so a line cannot fold back on itself.
        if (!CanMove(floatToIndex))
        {
            return;
        }

        MoveLineNodeTo(lineNode, (Vector2)floatToIndex);
        _dragItem.DragMove(pos);
    }
    /// <summary>
    /// Returns false and leaves toIndex unchanged when distanceX is 0 or the neighbour is blocked.
    /// </summary>
    private bool FixToIndexX(int distanceX, EgoPoint2 curIndex, ref EgoPoint2 toIndex)
    {
        if (distanceX < 0)
        {
            EgoPoint2 left = pathList.GetLeft(curIndex);
            if (!CanMove(left))
            {
                return false;
            }
            toIndex = left;
            return true;
        }
        else if (distanceX > 0)
        {
            EgoPoint2 right = pathList.GetRight(curIndex);
            if (!CanMove(right))
            {
                return false;
            }
            toIndex = right;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Positive distanceY maps to GetDown and negative to GetUp.
    /// </summary>
    private bool FixToIndexY(int distanceY, EgoPoint2 curIndex, ref EgoPoint2 toIndex)
    {
        if (distanceY > 0)
        {
            EgoPoint2 down = pathList.GetDown(curIndex);
            if (!CanMove(down))
            {
                return false;
            }
            toIndex = down;
            return true;
        }
        else if (distanceY < 0)
        {
            EgoPoint2 up = pathList.GetUp(curIndex);
            if (!CanMove(up))
            {
                return false;
            }
            toIndex = up;
            return true;
        }
        return false;
    }
    private bool CanMove(EgoPoint2 index)
    {
        KlotskiPath path = pathList.GetGameObject(index);
        if (path == null)
        {
            return false;
        }
        if (!path.CanMoveIn)
        {
            return false;
        }
        // CanMoveIn checks occupancy alone, so obstacles are checked separately here.
        if (path.obstacle.activeSelf)
        {
            return false;
        }

        return true;
    }

    private void DragPillTramcar(KlotskiPillTramcar tramcar, Vector2 pos)
    {
        // Uses the same half-index pair lookup as RecoverPillTramcarTo, here based on the finger
        // position.
        EgoPoint2 curIndex = pathList.GetFloatIndexByPosition(pos);
        EgoPoint2 singleIndex = new EgoPoint2(0.5f, 0);
        KlotskiPath leftPath = pathList.GetGameObject(curIndex);
        KlotskiPath rightPath = pathList.GetGameObject(curIndex + singleIndex);
        if (leftPath == rightPath)
        {
            leftPath = pathList.GetGameObject(curIndex - singleIndex);
        }

        // The finger is beyond the grid on one side.
        if (leftPath == null || rightPath == null)
        {
            return;
        }
        // When both cells are already its own, the tramcar follows the finger. When one is its own
        // and the other is free, it shifts one cell; for example, cells 2,3 become 3,4 when 4 is
        // free. Otherwise nothing happens.
        if (leftPath.inItem == tramcar && rightPath.inItem == tramcar)
        {
            tramcar.DragMove(pos);
        }
        else if (leftPath.inItem == tramcar && rightPath.CanMoveIn
            || rightPath.inItem == tramcar && leftPath.CanMoveIn)
        {
            tramcar.MoveTo(leftPath, rightPath);
        }
    }
}
