/*
 * Links the piece grid to the game's lifecycle: replay rebuilds the pieces unless the game is
 * already unlocked, and unlocking switches off their clicks.
 */
using UnityEngine;

public class C4MiniGame : BaseMiniGame
{
    public C4ItemList itemList;      
    protected override void OnReplayHandle()
    {
        base.OnReplayHandle();
        if (IsUnlock == false)
            itemList.ReCreat();
    }
    protected override void OnUnlockHandle()
    {
        base.OnUnlockHandle();
        itemList.OnUnlock();
    }

}
