/*
 * Runs the hunter and prey board: builds it once, resets it when shown or replayed, toggles
 * clicked preys that are on, and unlocks when every hunter matches.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class C18MiniGame : BaseMiniGame
{
    public C18ItemList list;

    protected override void OnAwake()
    {
        base.OnAwake();
        list.ReCreat();
    }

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

    protected override void OnUnlockHandle()
    {
        base.OnUnlockHandle();
        list.OnUnLock();
    }

    void OnReplay()
    {
        list.Recover();
        // Cleared after Recover so no count left from earlier animated toggles blocks the next
        // click.
        C18Prey.aliveItemCount = 0;
    }

    public void OnItemClick(C18Prey item)
    {
        if (IsUnlock) return;
        if (C18Prey.aliveItemCount != 0) return;
        if (item.isOn)
        {
            item.ToggleTrigger(true);
        }
    }

    public void TryUnLock()
    {
        if (list.VerifyUnLock())
        {
            UnLock();
        }
    }
}
