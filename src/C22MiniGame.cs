/*
 * Honeycomb puzzle that builds its path grid on awake and, on each show or replay, clears every
 * path and returns every piece to its start. Clicks move a piece in its facing direction until
 * every piece is merged away or at level 3, and then it unlocks.
 */
using System.Collections.Generic;
using UnityEngine;

public class C22MiniGame : BaseMiniGame
{
    public C22PathList list;

    public List<C22Item> items;

    protected override void OnAwake()
    {
        base.OnAwake();

        // Built once here; replays only clear paths through Recover.
        list.ReCreat();
    }

    protected override void OnShowingHandle()
    {
        base.OnShowingHandle();

        OnReplay();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Pieces can find paths only while this game is enabled.
        C22Item.tryGetPathByIndexFunc += list.GetPathByIndex;
    }

    protected override void OnDisable()
    {
        C22Item.tryGetPathByIndexFunc -= list.GetPathByIndex;
        base.OnDisable();
    }

    protected override void OnReplayHandle()
    {
        base.OnReplayHandle();
        OnReplay();
    }

    private void OnReplay()
    {
        list.Recover();

        foreach (var target in items)
        {
            target.Recover();
        }
    }

    #region item事件

    public void OnItemClick(C22Item item)
    {
        // Clicks after unlocking are ignored.
        if (IsUnlock) return;
        item.MoveByDirection(item.CurrentDirection, true);
    }

    public void TryUnLock()
    {
        foreach (var target in items)
        {
            // Any unmerged piece not at exactly level 3 blocks unlocking.
            if (!target.IsBeMerged && target.Level != 3)
            {
                return;
            }
        }

        UnLock();
    }
    #endregion
}
