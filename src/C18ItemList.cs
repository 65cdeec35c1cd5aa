/*
 * Builds a grid of hunters and preys from a flat list of cell types, then links each created item
 * to its four orthogonal neighbours. Recover resets preys before hunters from the per-cell
 * activeItem values, VerifyUnLock requires every hunter to match its target count, and OnUnLock
 * passes the unlock to each created item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class C18ItemList : EgoInstanceList<C18Item>
{
    public GameObject hunterPrefab;
    public GameObject preyPrefab;
    public List<C18ItemType> states;
    public List<int> activeItem;

    protected override void OnCreat(int x, int y)
    {
        // Disable and any unlisted type return before base.OnCreat, leaving the cell empty; the
        // other cases swap the prefab field first.
        switch (states[ExchangeIndex(x, y)])
        {
            default:
                return;
            case C18ItemType.Disable:
                return;
            case C18ItemType.Hunter:
                prefab = hunterPrefab;
                break;
            case C18ItemType.Prey:
                prefab = preyPrefab;
                break;
        }
        base.OnCreat(x, y);
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);
        var index = ExchangeIndex(x, y);
        var item = instances[x, y];
        item.itemType = states[index];
        item.Index = new EgoPoint2(x, y);
        obj.name = string.Format("{0} ({1}_{2})", ExchangeIndex(x, y), x, y);
    }

    protected override void CreatComplete()
    {
        for (int i = instances.GetLowerBound(0); i <= instances.GetUpperBound(0); i++)
        {
            for (int j = instances.GetLowerBound(1); j <= instances.GetUpperBound(1); j++)
            {
                var item = instances[i, j];
                if (!item)
                    continue;
                item.arounds = SearchAroundItem(item.Index);
            }
        }
    }

    /// <summary>
    /// Preys go first because a hunter's Recover recounts neighbouring preys that are on, which
    /// needs each prey's isOn already set.
    /// </summary>
    public void Recover()
    {
        for (int i = instances.GetLowerBound(0); i <= instances.GetUpperBound(0); i++)
        {
            for (int j = instances.GetLowerBound(1); j <= instances.GetUpperBound(1); j++)
            {
                var item = instances[i, j];
                if (item == null) continue;
                if (item.itemType != C18ItemType.Prey) continue;
                // For a prey the value turns it on when above zero; for a hunter it is the number
                // of preys that must be on.
                item.Recover(activeItem[ExchangeIndex(item.Index)]);
            }
        }
        for (int i = instances.GetLowerBound(0); i <= instances.GetUpperBound(0); i++)
        {
            for (int j = instances.GetLowerBound(1); j <= instances.GetUpperBound(1); j++)
            {
                var item = instances[i, j];
                if (item == null) continue;
                if (item.itemType != C18ItemType.Hunter) continue;
                item.Recover(activeItem[ExchangeIndex(item.Index)]);
            }
        }
    }

    C18Item[] SearchAroundItem(EgoPoint2 index)
    {
        // Order is x-1, x+1, y-1, y+1; for (2,2) that is (1,2), (3,2), (2,1), (2,3). Hunters index
        // their slot animations by this order.
        return new[]
        {
            GetGameObject(index + Vector2.left),
            GetGameObject(index + Vector2.right),
            GetGameObject(index - Vector2.up),
            GetGameObject(index - Vector2.down)
        };
    }

    /// <summary>
    /// A grid with no hunters passes.
    /// </summary>
    public bool VerifyUnLock()
    {
        for (int i = instances.GetLowerBound(0); i <= instances.GetUpperBound(0); i++)
        {
            for (int j = instances.GetLowerBound(1); j <= instances.GetUpperBound(1); j++)
            {
                var hunter = instances[i, j] as C18Hunter;
                if (hunter == null) continue;
                if (!hunter.VerifyState()) return false;
            }
        }

        return true;
    }

    public void OnUnLock()
    {
        for (int i = instances.GetLowerBound(0); i <= instances.GetUpperBound(0); i++)
        {
            for (int j = instances.GetLowerBound(1); j <= instances.GetUpperBound(1); j++)
            {
                // Empty cells are skipped by the null-conditional call.
                instances[i, j]?.OnUnLock();
            }
        }
    }
}
