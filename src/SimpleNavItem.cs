/*
 * Navigation item that shows a hover marker and passes presses on as pointer events. A hover
 * change that has just happened animates the marker, with a punch when it gains hover and a shrink
 * to zero when it loses it. Other hover changes set the marker at once. Press down sends click and
 * down events to this object, press up sends an up event, and an optional EgoButtonScale mirrors
 * hover and press states.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SimpleNavItem : BaseNavItem
{
    [Header("SimpleNavItem")]
    public GameObject hoverItem;
    
    public EgoButtonScale btnScale;

    /// <summary>
    /// hover改变
    /// </summary>
    /// <param name="justNow"></param>
    protected override void OnHoverChangedHandle(bool justNow)
    {
        base.OnHoverChangedHandle(justNow);

        // This branch plays the animation; the else branch applies the state at once.
        if (justNow)
        {
            hoverItem.SetActive(true);
            // Running tweens are stopped first so a new punch or shrink does not compete with an
            // unfinished one.
            hoverItem.transform.DOKill();
            if (IsHover)
            {
                // The punch starts from full size so it ends back at scale 1.
                hoverItem.transform.localScale = Vector3.one;
                hoverItem.transform.DOPunchScale(new Vector3(1.05f, 1.05f, 1.05f), 0.3f, 3, 1.0f);
            }
            else
            {
                // The marker stays active after shrinking; only its scale reaches zero.
                hoverItem.transform.DOScale(Vector3.zero, 0.1f);
            }
        }
        else
        {
            if (IsHover)
            {
                // A killed shrink or punch would leave the scale where it stopped.
                hoverItem.transform.DOKill();
                hoverItem.transform.localScale = Vector3.one;
            }
            
            // Active exactly while the item is hovered.
            hoverItem.SetActive(IsHover);
        }

        if (btnScale != null)
        {
            btnScale.SetHover(IsHover);
        }
    }

    /// <summary>
    /// 按键监听
    /// </summary>
    protected override void OnPressDownHandle()
    {
        base.OnPressDownHandle();
        if (btnScale != null)
        {
            btnScale.SetPress(true);
        }
        
        // The click goes out at press down, before the down event, so a click listener reacts
        // without waiting for the key release.
        ExecuteEvents.Execute(gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        ExecuteEvents.Execute(gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
        
    }

    /// <summary>
    /// 按键监听
    /// </summary>
    protected override void OnPressUpHandle()
    {
        base.OnPressUpHandle();
        if (btnScale != null)
        {
            btnScale.SetPress(false);
        }
        
        // Only an up event is sent here, and no second click.
        ExecuteEvents.Execute(gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerUpHandler);
    }
}
