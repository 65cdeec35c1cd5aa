/*
 * Puzzle of cycling switches that resets each to its start index on show or replay and, after each
 * click, unlocks once every switch is on its correct index.
 */
using UnityEngine;

public class C23MiniGame01 : BaseMiniGame
{
    public C23ItemNode01[] nodes;
    public int[] initialIndex;
    public int[] correctIndex;

    protected override void OnShowingHandle()
    {
        base.OnShowingHandle();
        OnReplay();
    }

    protected override void OnReplayHandle()
    {
        base.OnReplayHandle();
        OnReplay();
    }

    private void OnReplay()
    {
        for (int i = 0; i < nodes.Length; i++)
        {
            // Clamp reuses the last entry when there are fewer start indexes than nodes, e.g. two
            // entries for three nodes give node 2 the second entry.
            nodes[i].Recover(initialIndex[Mathf.Clamp(i, 0, initialIndex.Length - 1)]);
        }
    }

    public void OnClick(int index)
    {
        if (IsUnlock) return;
        nodes[index].OnClick();
        Check();
    }

    private void Check()
    {
        for (int i = 0; i < nodes.Length; i++)
        {
            // The same clamp applies to correctIndex.
            if (!nodes[i].CheckIndex(correctIndex[Mathf.Clamp(i, 0, correctIndex.Length - 1)]))
            {
                return;
            }
        }
        
        UnLock();
    }
}
