/*
 * Navigation item that turns its hover state off on start and again on each re-enable once
 * started. It forwards PressDown and PressUp to overridable hooks that do nothing by default.
 */
using PrineBex;
using UnityEngine;

/// <summary>
/// 事件菜单选项
/// </summary>

public class BaseNavItem : EgoNavigationItem
{
        
    protected override void OnStart()
    {
        base.OnStart();
        UpdateHover();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        if(isStarted)
        {
            UpdateHover();
        }
    }

    void UpdateHover()
    {
        OnHoverChangedHandle(false);
    }

    public void PressDown()
    {
        OnPressDownHandle();
    }

    public void PressUp()
    {
        OnPressUpHandle();
    }

    protected virtual void OnPressDownHandle()
    {
    }

    protected virtual void OnPressUpHandle()
    {
    }
}
