/*
 * Calls Unlock when every one of its game ids is unlocked. It checks on start, on each enable
 * after start, and whenever one of its ids is reported unlocked while it is enabled. Unlock does
 * nothing here and can run again on each later check that still passes. An empty gameIds list
 * counts as all unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using Clover;
using UnityEngine;

public class BaseUnlockCheck : BaseObject
{
    [SerializeField] public List<string> gameIds;
    private IEnumerable GameIdList => Visitor.GameData.GameIds;

    protected override void OnStart()
    {
        base.OnStart();

        CheckAllUnlock();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        Visitor.GameEvent.AddListener<string>("Event_UnlockGame", OnUnlockGame);
        if (isStarted)
        {
            CheckAllUnlock();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Visitor.GameEvent.RemoveListener<string>("Event_UnlockGame", OnUnlockGame);
    }

    private void OnUnlockGame(string gid)
    {
        // Unlock events for ids outside gameIds are ignored.
        if (gameIds.Contains(gid))
        {
            CheckAllUnlock();
        }
    }

    protected virtual void CheckAllUnlock()
    {
        if (IsAllUnlock())
        {
            Unlock();
        }
    }

    protected bool IsAllUnlock()
    {
        foreach (var gameId in gameIds)
        {
            if (!Visitor.GameSaveData.GameIsUnLock(gameId))
            {
                return false;
            }
        }

        return true;
    }

    protected virtual void Unlock()
    {

    }
}
