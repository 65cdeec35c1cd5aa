/*
 * Runs a swap puzzle over the tiles. Two selection slots fill as tiles are clicked, and once both
 * tiles' selection effects have finished, their views are swapped with a tween. CorrectNodeCount
 * tracks how many tiles hold their matching view. The game unlocks when that count reaches 9 after
 * a swap; otherwise selection is allowed again. Tile events are static, so they are hooked in
 * OnEnable and released in OnDisable.
 */
using DG.Tweening;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Serialization;

public class C8MiniGame : BaseMiniGame
{
    private readonly C8ItemNode[] _selectedNodes = new C8ItemNode[2];

    [FormerlySerializedAs("ReplaceNodeDuration")]
    public float replaceNodeDuration = 0.3f;

    private bool AllowSelectedNode { get; set; } = true;

    private int CorrectNodeCount { get; set; }

    protected override void OnEnable()
    {
        base.OnEnable();
        C8ItemNode.SelectNodeEvent += OnNodeSelected;
        C8ItemNode.UnSelectNodeEvent += OnNodeUnSelected;
        C8ItemNode.SelectEffectFinishedEvent += TrySawpSelectedNode;
    }

    protected override void OnShowingHandle()
    {
        Replay();
    }

    protected override void OnReplayHandle()
    {
        C8ItemNode.OnRecover.Invoke();
        UnselectNode();
        CorrectNodeCount = 0;
    }

    protected override void OnDisable()
    {
        C8ItemNode.SelectEffectFinishedEvent -= TrySawpSelectedNode;
        C8ItemNode.UnSelectNodeEvent -= OnNodeUnSelected;
        C8ItemNode.SelectNodeEvent -= OnNodeSelected;
        base.OnDisable();
    }

    private bool OnNodeSelected(C8ItemNode node)
    {
        // Fills slot 0, or else slot 1; with both slots full, or during a swap, the click is
        // refused.
        return AllowSelectedNode && (TrySelectNode(0, node) || TrySelectNode(1, node));
    }

    bool TrySelectNode(int index, C8ItemNode node)
    {
        if (_selectedNodes[index]) return false;

        _selectedNodes[index] = node;
        return true;
    }

    private bool OnNodeUnSelected(C8ItemNode node)
    {
        return AllowSelectedNode && (TryUnSelectNode(0, node) || TryUnSelectNode(1, node));
    }

    bool TryUnSelectNode(int index, C8ItemNode node)
    {
        var isSelected = _selectedNodes[index] == node;

        if (isSelected)
        {
            _selectedNodes[index] = null;
        }

        return isSelected;
    }

    public void TrySawpSelectedNode()
    {
        if (!_selectedNodes[0] || !_selectedNodes[1]) return;
        // Waits until the second tile's effect has also finished before swapping.
        if (!_selectedNodes[0].IsQuiet || !_selectedNodes[1].IsQuiet) return;
        SwapSelectedNodeView();
    }

    private void SwapSelectedNodeView()
    {
        AllowSelectedNode = false;

        var node1 = _selectedNodes[0];
        var node2 = _selectedNodes[1];

        // Correct tiles are removed from the count before the swap and added back after it, so the
        // count changes by the net result; for example, one tile fixed and none broken adds 1.
        if (node1.CheckNode()) CorrectNodeCount--;
        if (node2.CheckNode()) CorrectNodeCount--;

        Visitor.Audio.Sound.Play("C8_MiniGameEffect", false, null);

        var sequence = DOTween.Sequence();

        // Takes tile 1's view out, hands it to tile 2, then gives tile 2's old view to tile 1;
        // both move tweens are joined so they run together.
        node1.ReplaceView(null, replaceNodeDuration, out var oldView);

        sequence
            .Join(node2.ReplaceView(oldView, replaceNodeDuration, out oldView))
            .Join(node1.ReplaceView(oldView, replaceNodeDuration, out oldView))
            .OnComplete(CheckCanUnLockGame);

        // The views are already reassigned here, so this counts the new layout before the tweens
        // end.
        if (node1.CheckNode()) CorrectNodeCount++;
        if (node2.CheckNode()) CorrectNodeCount++;

        UnselectNode();
    }

    private void CheckCanUnLockGame()
    {
        if (CorrectNodeCount != 9)
        {
            AllowSelectedNode = true;
            return;
        }

        C8ItemNode.UnSelectNodeEvent -= OnNodeUnSelected;
        C8ItemNode.SelectNodeEvent -= OnNodeSelected;
        UnLock();
    }

    private void UnselectNode()
    {
        if (_selectedNodes[0])
        {
            _selectedNodes[0].TriggerOnce();
            _selectedNodes[0] = null;
        }

        if (_selectedNodes[1])
        {
            _selectedNodes[1].TriggerOnce();
            _selectedNodes[1] = null;
        }
    }
}
