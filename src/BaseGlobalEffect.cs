/*
 * Provides three public entry points that each just call a matching protected virtual hook, so
 * subclasses override only the hooks they need.
 */
using UnityEngine;

public abstract class BaseGlobalEffect : IGlobalEffect
{
    public void InitializeEffect()
    {
        OnInitializeEffect();
    }

    public void StartEffect()
    {
        OnStartEffect();
    }

    public void ClearEffect()
    {
        OnClearEffect();
    }

    protected virtual void OnInitializeEffect() { }
    protected virtual void OnStartEffect() { }
    protected virtual void OnClearEffect() { }
}
