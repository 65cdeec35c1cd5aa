/*
 * Runs one puzzle part in which coloured, numbered head cells are joined by lines dragged across
 * the list grid. Each line keeps its cells in order, staying fixed at its head and growing or
 * shrinking at the other end, which is Nodes.First when isReverse is set and Nodes.Last otherwise.
 * Reaching another line's growing end joins the two when colour and number match and their cells
 * total that number, which completes the line; dragging off a head of a completed line breaks it
 * again. Lines are saved and loaded as JSON, and once every line is completed the part sends
 * OnPartCompleted upward.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using ObvaLor;

public class C19GamePart : BaseObject
{

    /// <summary>
    /// Serialized start cell of a line: grid position, colour and the number of cells its finished
    /// line must have.
    /// </summary>
    [Serializable]
    public class Head
    {
        public int x;
        public int y;

        public C19MiniGame.ColorType type;

        public int number;

        public bool CoordEquals(EgoPoint2 coord)
        {
            return x == coord.IntX && y == coord.IntY;
        }
    }

    [Serializable]
    public class Line
    {
        /// <summary>
        /// Set when a join gives the line exactly its number of cells, or at once for a head of
        /// number 1.
        /// </summary>
        public bool completed;

        /// <summary>
        /// When true, cells are added and removed at Nodes.First and the fixed head is Nodes.Last.
        /// </summary>
        public bool isReverse;
        public int number;
        public C19MiniGame.ColorType colorType;

        public LinkedList<EgoPoint2> Nodes;

        public bool IsFull
        {
            get { return Nodes.Count >= number; }
        }

        public void Init(Head head, bool reverse = false)
        {
            try
            {
                Nodes = new LinkedList<EgoPoint2>();
                Nodes.AddLast(new EgoPoint2(head.x, head.y));
                colorType = head.type;
                number = head.number;
                isReverse = reverse;
            }
            catch (Exception e)
            {
                DebugLogger.LogError("Init Error", string.Format("{0}", e));
            }
        }
    }
    
    public C19List list;
    public EgoPlayTween effectTween;
    public Collider2D focusClick;
    public UnityEngine.Rendering.SortingGroup group;

    public List<Head> heads;

    private List<Line> _lines;
    private Line _dragLine;
    /// <summary>
    /// (-1, -1) marks that no drag has begun.
    /// </summary>
    private EgoPoint2 _dragBeginCoord = new EgoPoint2(-1, -1);

    public bool IsCompleted { get; private set; }

    public void OnLoadSaveData(string content)
    {
        list.ReCreat();

        try
        {
            _lines = JsonUtil.FromJson<List<Line>>(content);
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("Exception Type: {0}", e.GetType()));
            Debug.LogError("StackTrace: " + e.StackTrace);
            var jse = e as Newtonsoft.Json.JsonSerializationException;
            if (jse != null && jse.InnerException != null)
            {
                Debug.LogError(String.Format("Inner Exception: {0}", jse.InnerException));
            }
        }
        
        // Missing or unreadable content starts fresh with one single-cell line per head.
        if (_lines == null)
        {
            _lines = new List<Line>();

            InitHead();
        }
        else
        {
            RecoverLine();
        }
    }

    public string GetSaveContent()
    {
        return JsonUtil.ToJson(_lines);
    }

    private void InitHead()
    {
        foreach (var head in heads)
        {
            CreateHeadLine(head);
        }
    }

    void RecoverLine()
    {
        foreach (var line in _lines)
        {
            // A line still at its head only needs its head cell drawn.
            if (line.Nodes.Count == 1)
            {
                var headObj = list.GetGameObject(line.Nodes.First.Value);
                headObj.SetColor(line.colorType);
                headObj.SetNumber(line.number);
                headObj.SetHeadView(true);
                headObj.SetCompleted(line.completed);
            }
            else if (line.Nodes.Count > 1)
            {
                var node = line.Nodes.First;
                var nodeNumber = 1;
                // Every node except the last draws a segment pointing to the next one, numbered
                // from 1 at the fixed head, as live play numbers them: upward along the list, or
                // downward for a reverse line, whose fixed head is the last node.
                while (node.Next != null)
                {
                    var nodeObj = list.GetGameObject(node.Value);
                    var angle = -EgoTool.GetZAngleByDirection(node.Next.Value - node.Value);
                    nodeObj.SetLineView(true);
                    nodeObj.SetViewAngle(angle);
                    nodeObj.SetColor(line.colorType);
                    nodeObj.SetNumber(line.isReverse ? line.Nodes.Count + 1 - nodeNumber : nodeNumber);
                    node = node.Next;
                    nodeNumber++;
                }

                // The growing end shows the line's current cell count and the fixed head its
                // target, overwriting the loop's numbers; a forward line of number 4 holding three
                // cells reads 4, 2, 3.
                var startObj = list.GetGameObject(line.Nodes.First.Value);
                startObj.SetHeadView(true);
                startObj.SetNumber(line.isReverse ? line.Nodes.Count : line.number);

                var endObj = list.GetGameObject(node.Value);
                endObj.SetNumber(line.isReverse ? line.number : line.Nodes.Count);
                endObj.SetHeadView(true);
                endObj.SetColor(line.colorType);
            }

            if (line.completed)
            {
                foreach (var pos in line.Nodes)
                {
                    list.GetGameObject(pos).SetCompleted(true);
                }
            }
        }
    }

    void CreateHeadLine(Head head, bool isReverse = false)
    {
        var headObj = list.GetGameObject(head.x, head.y);

        var line = new Line();
        line.Init(head, isReverse);

        headObj.SetColor(head.type);
        headObj.SetNumber(head.number);
        headObj.SetHeadView(true);
        headObj.SetLineView(false);
        // A head of number 1 is already a full line.
        if (head.number == 1)
        {
            headObj.SetCompleted(true);
            line.completed = true;
        }
        _lines.Add(line);
    }

    public void SetFocusClick(bool enable)
    {
        focusClick.enabled = enable;
    }

    public void EnterFocus(Action onFinish = null, bool useEffect = true)
    {
        // With no tween, neither the sorting order changes nor onFinish runs.
        if (effectTween == null) return;
        // Raised here and lowered by ExitFocus once its reverse tween finishes or is skipped, so
        // the part draws above others while focused.
        group.sortingOrder += 1;
        if (useEffect)
        {
            effectTween.AddOnFinished(OnFocusCompleted);
            effectTween.PlayForward();
        }
        else
        {
            effectTween.SetupToEnd();
            OnFocusCompleted();
        }

        void OnFocusCompleted()
        {
            // Removing itself keeps later tween finishes from calling this handler again.
            effectTween.RemoveOnFinished(OnFocusCompleted);
            if (onFinish == null) return;
            onFinish.Invoke();
        }
    }

    public void ExitFocus(Action onFinish = null, bool useEffect = true)
    {
        if (effectTween == null) return;

        if (useEffect)
        {
            effectTween.AddOnFinished(OnFocusCompleted);
            effectTween.PlayReverse();
        }
        else
        {
            effectTween.SetupToBeginning();
            OnFocusCompleted();
        }

        void OnFocusCompleted()
        {
            group.sortingOrder -= 1;
            effectTween.RemoveOnFinished(OnFocusCompleted);
            if (onFinish == null) return;
            onFinish.Invoke();
        }
    }

    /// <summary>
    /// 验证零件是否完成
    /// </summary>
    public void VerifyCompleted()
    {
        // An empty line list counts as completed.
        IsCompleted = !_lines.Exists(line => { return !line.completed; });
    }

    void CheckPartCompleted()
    {
        VerifyCompleted();

        if (!IsCompleted)
            return;
        
        OnDragEndHandle(default(Vector3)); // 清除拖动线数据
        SendMessageUpwards("OnPartCompleted", this, SendMessageOptions.DontRequireReceiver);
    }

    #region Drag
    public void OnDragBeginHandle(Vector3 position)
    {
        _dragBeginCoord = list.GetIndexByPosition(position);
        int lineIndex;
        // Either end of a line can start a drag; a single-cell line matches both lookups. If
        // nothing matches, _dragLine keeps its value, which OnDragEndHandle resets to null.
        if (ExistsLineWhereLast(_dragBeginCoord, out lineIndex))
        {
            _dragLine = _lines[lineIndex];
        }
        if (ExistsLineWhereFirst(_dragBeginCoord, out lineIndex))
        {
            _dragLine = _lines[lineIndex];
        }
    }

    public void OnDragMoveHandle(Vector3 position)
    {
        TryMoveItem(position);
    }

    public void OnDragEndHandle(Vector3 position)
    {
        if (_dragLine == null) return;

        _dragLine = null;
        _dragBeginCoord = new EgoPoint2(-1, -1);
    }

    bool ExistsLineWhereFirst(EgoPoint2 coord, out int index)
    {
        index = _lines.FindIndex(line => { return line.Nodes.First.Value == coord; });
        return index >= 0;
    }

    bool ExistsLineWhereLast(EgoPoint2 coord, out int index)
    {
        index = _lines.FindIndex(line => { return line.Nodes.Last.Value == coord; });
        return index >= 0;
    }

    private void TryMoveItem(Vector3 pos)
    {
        if (_dragLine == null) return;

        var index = list.GetIndexByPosition(pos, true);
        var itemObj = list.GetGameObject(index);
        if (itemObj == null) return;
        // A completed line measures steps from where the drag began, an unfinished one from its
        // growing end.
        var fromIndex = _dragLine.completed ? _dragBeginCoord : _dragLine.isReverse ? _dragLine.Nodes.First.Value : _dragLine.Nodes.Last.Value;
        // Only a step to one of the four adjacent cells passes the filters below; a drag that
        // skips a cell is ignored.
        var absXPow = Mathf.Abs(index.IntX - fromIndex.IntX);
        var absYPow = Mathf.Abs(index.IntY - fromIndex.IntY);

        // 过滤异常坐标
        if (absXPow == 0 && absYPow == 0) return;  // 在格子内移动不执行操作

        if (absXPow == 1 && absYPow == 1) return;  // 斜方向不执行操作

        if (absXPow > 1 || absYPow > 1) return;    // 距离超过一个格子不执行操作

        if (_dragLine.completed)
        {
            // 如果能解开
            if (_dragLine.Nodes.Contains(index))
            {
                // Breaking needs the drag to have begun on a head coordinate; see DisconnectTo.
                DisconnectTo(_dragLine, _dragBeginCoord);
            }
            return;
        }
        if (itemObj.IsHead)
        {
            // The line's own fixed head falls through to the numbered-cell case below and shrinks
            // the line back to it.
            if (index != (_dragLine.isReverse ? _dragLine.Nodes.Last.Value : _dragLine.Nodes.First.Value))
            {
                // Any other head is a join attempt; success or failure ends this move.
                if (CanBeConnect(fromIndex, index))
                {
                    ConnectTo(fromIndex, index);
                    // After a join the line is completed, so later moves measure from this cell.
                    _dragBeginCoord = index;
                    CheckPartCompleted();
                }
                return;
            }
        }
        // A nonzero number marks a cell already in some line: another line's cell blocks the move,
        // while this line's own cell cuts the line back to it. Forward A-B-C-D dragged onto B pops
        // D, C and B, leaving A as growing end, and MoveForwardLine below re-adds B.
        if (itemObj.Number != 0)
        {
            var dragLine = _dragLine;
            if (!_dragLine.Nodes.Contains(index))
                return;
            BackTo(dragLine, index);
            fromIndex = dragLine.isReverse ? dragLine.Nodes.First.Value : dragLine.Nodes.Last.Value;
        }
        // Extending into an empty cell stops once the line holds its number of cells.
        if (_dragLine.IsFull)
            return;

        // Reached after cutting back to the fixed head, which is then already the growing end.
        if (fromIndex.IntX == index.IntX && fromIndex.IntY == index.IntY)
            return;
        
        MoveForwardLine(_dragLine, index);
    }
    
    bool CanBeConnect(EgoPoint2 startIndex, EgoPoint2 endIndex)
    {
        var startLine = _lines.Find(line =>
        {
            return line.isReverse ? line.Nodes.First.Value == startIndex : line.Nodes.Last.Value == startIndex;
        });
        var endLine = _lines.Find(line =>
        {
            return line.isReverse ? line.Nodes.First.Value == endIndex : line.Nodes.Last.Value == endIndex;
        });
        // Both cells must be growing ends of lines; a head not yet extended qualifies, since its
        // only cell is both ends.
        if (startLine == null || endLine == null) return false;
        // 连接线颜色不一致
        if (startLine.colorType != endLine.colorType) return false;
        // 连接线数量不一致
        if (startLine.number != endLine.number) return false;
        // 连接线次数不符
        if (startLine.Nodes.Count + endLine.Nodes.Count != startLine.number) return false;
        // Example: with number 5, a three-cell line meeting a two-cell line joins.
        return true;
    }
    
    void ConnectTo(EgoPoint2 startIndex, EgoPoint2 endIndex)
    {
        var startLine = _lines.Find(line =>
        {
            return line.isReverse ? line.Nodes.First.Value == startIndex : line.Nodes.Last.Value == startIndex;
        });
        var endLine = _lines.Find(line =>
        {
            return line.isReverse ? line.Nodes.First.Value == endIndex : line.Nodes.Last.Value == endIndex;
        });
        // Cells move one by one from the end line's growing end toward its head, each popped there
        // and appended to the start line so both redraw; the start line ends at the other head.
        if (endLine.isReverse)
        {
            while (endLine.Nodes.Count > 1)
            {
                var position = endLine.Nodes.First.Value;
                MoveReverseLine(endLine);
                MoveForwardLine(startLine,position);
            }
            // The last cell is removed directly because MoveReverseLine reads the new end after
            // removing, which an empty list lacks.
            var temp = endLine.Nodes.First.Value;
            endLine.Nodes.RemoveFirst();
            MoveForwardLine(startLine, temp);
        }
        else
        {
            while (endLine.Nodes.Count > 1)
            {
                var position = endLine.Nodes.Last.Value;
                MoveReverseLine(endLine);
                MoveForwardLine(startLine,position);
            }
            var temp = endLine.Nodes.Last.Value;
            endLine.Nodes.RemoveLast();
            MoveForwardLine(startLine, temp);
        }
        foreach (var pos in startLine.Nodes)
        {
            list.GetGameObject(pos).SetCompleted(true);
        }
        startLine.completed = true;
        _lines.Remove(endLine);
    }

    bool DisconnectTo(Line line, EgoPoint2 breakIndex)
    {
        // Only a drag begun on a head coordinate breaks the line; any other start returns false.
        var head = heads.Find(node => node.CoordEquals(breakIndex));
        if (head != null)
        {
            line.completed = false;
            foreach (var pos in line.Nodes)
                list.GetGameObject(pos).SetCompleted(false);
            // The dragged head is popped from whichever end holds it, and the rest becomes an
            // unfinished line growing from the cell next to it: completed A..E dragged from A sets
            // isReverse, drops A, leaves B..E growing at B, and A gets its own head line.
            line.isReverse = line.Nodes.First.Value.IntEquals(breakIndex);
            MoveReverseLine(line);
            CreateHeadLine(head);
            return true;
        }
        return false;
    }

    void BackTo(Line line, EgoPoint2 toIndex )
    {
        // Precondition: toIndex is in the line, which TryMoveItem checks first. Cells are popped
        // from the growing end until toIndex is there, then toIndex itself unless only the fixed
        // head remains.
        var lastMove = line.isReverse ? line.Nodes.First.Value : line.Nodes.Last.Value;
        while (!lastMove.IntEquals(toIndex))
        {
            MoveReverseLine(line);
            lastMove = line.isReverse ? line.Nodes.First.Value : line.Nodes.Last.Value;
        }
        if (line.Nodes.Count <= 1)
            return;
        MoveReverseLine(line);
    }

    void MoveForwardLine(Line line, EgoPoint2 startIndex)
    {
        if (line.isReverse)
            MoveForwardFirst(line, startIndex);
        else
            MoveForwardLast(line, startIndex);
    }

    void MoveReverseLine(Line line)
    {
        if (line.isReverse)
            MoveReverseFirst(line);
        else
            MoveReverseLast(line);
    }

    void MoveForwardFirst(Line line, EgoPoint2 startIndex)
    {
        var beginPos = line.Nodes.First.Value;
        // The new cell's arrow points toward the old first cell, matching the list order
        // RecoverLine draws.
        line.Nodes.AddFirst(startIndex);

        MoveForward(line, startIndex, beginPos);
    }

    void MoveForwardLast(Line line, EgoPoint2 endIndex)
    {
        var beginPos = line.Nodes.Last.Value;
        // The old last cell gets the arrow pointing toward the new one.
        line.Nodes.AddLast(endIndex);

        MoveForward(line, beginPos, endIndex);
    }

    void MoveReverseFirst(Line line)
    {
        var endPos = line.Nodes.First.Value;
        line.Nodes.RemoveFirst();
        var beginPos = line.Nodes.First.Value;

        MoveReverse(line, endPos, beginPos);
    }

    void MoveReverseLast(Line line)
    {
        var endPos = line.Nodes.Last.Value;
        line.Nodes.RemoveLast();
        var beginPos = line.Nodes.Last.Value;

        MoveReverse(line, beginPos, endPos);
    }

    void MoveForward(Line line, EgoPoint2 startIndex, EgoPoint2 endIndex)
    {
        // 旋转角度
        var angle = -EgoTool.GetZAngleByDirection(endIndex - startIndex);
        var beginObj = list.GetGameObject(startIndex);
        var endObj = list.GetGameObject(endIndex);

        // Head coordinates keep their head view and show the target number instead of the current
        // count.
        var isBeginPos = heads.Exists(head => head.CoordEquals(startIndex));
        var isEndPos = heads.Exists(head => head.CoordEquals(endIndex));

        // 起点是线坐标
        beginObj.SetLineView(true);
        beginObj.SetViewAngle(angle);
        beginObj.SetColor(line.colorType);
        endObj.SetColor(line.colorType);
        // Example: a forward line of number 4 at A-B gaining C; B, not a head, loses its head view
        // and C shows head view and number 3.
        if (line.isReverse)
        {
            beginObj.SetHeadView(true);
            beginObj.SetNumber(isBeginPos ? line.number : line.Nodes.Count);
            endObj.SetHeadView(isEndPos);
        }
        else
        {
            beginObj.SetHeadView(isBeginPos);
            endObj.SetHeadView(true);
            endObj.SetNumber(isEndPos ? line.number : line.Nodes.Count);
        }
    }

    void MoveReverse(Line line, EgoPoint2 startIndex, EgoPoint2 endIndex)
    {
        var beginObj = list.GetGameObject(startIndex);
        var endObj = list.GetGameObject(endIndex);

        var isBeginPos = heads.Exists(head => head.CoordEquals(startIndex));
        var isEndPos = heads.Exists(head => head.CoordEquals(endIndex));

        // The cell that stays as the growing end keeps its head view; the removed cell keeps it
        // only if it is a head coordinate.
        var showBeginHead = isBeginPos || (!line.isReverse);
        var showEndHead = isEndPos || line.isReverse;

        beginObj.SetHeadView(showBeginHead);
        beginObj.SetLineView(false);
        endObj.SetHeadView(showEndHead);

        if (line.isReverse)
        {
            // Number 0 frees the cell, since TryMoveItem treats any nonzero number as occupied.
            if (!showBeginHead)
            {
                beginObj.SetNumber(0);
            }
            endObj.SetNumber(isEndPos ? line.number : line.Nodes.Count);
            // The new first cell keeps its arrow to the next cell unless it is a head coordinate.
            endObj.SetLineView(!isEndPos);
        }
        else
        {
            if (!showEndHead)
            {
                endObj.SetNumber(0);
            }
            beginObj.SetNumber(isBeginPos ? line.number : line.Nodes.Count);
            endObj.SetLineView(false);
        }
    }
    #endregion
}
