/*
 * Clicking a cell steps its number, and then every formula is rechecked. Each cell that appears in
 * a formula is coloured by how many of its formulas hold, and the game unlocks when all of them
 * do.
 */
using System.Collections.Generic;
using UnityEngine;
public class C9MiniGame : BaseMiniGame
{
    public C9ItemCell[] cells;

    public C9CalcFormula[] calcFormulas;
    protected override void OnShowingHandle()
    {
        base.OnShowingHandle();
        Replay();
    }
    protected override void OnReplayHandle()
    {
        base.OnReplayHandle();
        OnReplay();
    }
    private void OnReplay()
    {
        foreach (var item in cells)
        {
            item.Recover();
        }
    }
    public void OnItemClicked(C9ItemCell item)
    {
        if (IsUnlock)
            return;
        item.SetCellNum(item.CellNumber + 1, true);
        RecalculateResults();
    }

    private void RecalculateResults()
    {
        bool allCorrect = true;
        var corrects = new Dictionary<C9ItemCell, int>();
        var operatios = new Dictionary<C9ItemCell, int>();
        foreach (var formula in calcFormulas)
        {
            bool isCorrectResult = formula.VerifyFormula();
            // A cell listed twice in one formula is counted twice in both tallies.
            foreach (var node in formula.nodes)
            {
                operatios.TryAdd(node, 0);
                operatios[node] += 1;
                corrects.TryAdd(node, 0);
                if (isCorrectResult)
                {
                    corrects[node] += 1;
                }
            }
            if (isCorrectResult == false)
            {
                allCorrect = false;
            }
        }
        // Cells that no formula uses are not touched.
        foreach (var item in corrects)
        {
            var node = item.Key;
            var correctCount = item.Value;
            var operationCount = operatios[node];
            int colorIndex = 0;
            // Example: a cell in three formulas with two correct gets colour 1; all three correct
            // gives 2, and none gives 0.
            if (correctCount >= operationCount)
            {
                colorIndex = 2;
            }
            else if (correctCount > 0)
            {
                colorIndex = 1;
            }
            else
            {
                colorIndex = 0;
            }
            node.SetCellState(colorIndex);
        }
        // With no formulas this stays true, and the first click unlocks.
        if (allCorrect)
        {
            UnLock();
        }
    }

}
