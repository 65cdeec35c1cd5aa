/*
 * Gives a menu button hover and click feedback: listeners on the button's UIEventListener play
 * hover clips from animData and forward clicks to the onClick event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 游戏中的菜单按钮.
/// </summary>
public class GameMenuButton : BaseObject
{
    public SkAnimData animData;

    public Button button;
    
    public UnityEngine.Events.UnityEvent onClick;
    
    /// <summary>
    /// Hover clips are skipped while this is false.
    /// </summary>
    protected bool canControl = true;
    public bool CanControl
    {
        get => canControl;
        set => canControl = value;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        UIEventListener uiEventListener = UIEventListener.Get(button.gameObject);
        uiEventListener.onHoverIn += OnHoverIn;
        uiEventListener.onHoverOut += OnHoverOut;
        uiEventListener.onClick += OnClick;
    }
    
    void OnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Clicks are forwarded even when CanControl is false; only the hover clips check it.
        onClick?.Invoke();
    }
    void OnHoverIn(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!CanControl)
        {
            return;
        }
        PlayHoverAnim();
    }

    void OnHoverOut(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!CanControl)
        {
            return;
        }
        PlayHoverBackAnim();
    }
    
    #region Anim

    void PlayHoverAnim()
    {
        animData.Controller.PlayAnimation(animData.GetAnim(1), false);
    }

    void PlayHoverBackAnim()
    {
        // Clip 0 starts only after the hover-back clip ends, through PlayNormalAnim.
        animData.Controller.PlayAnimation(animData.GetAnim(2), false, PlayNormalAnim);
    }

    void PlayNormalAnim()
    {
        animData.Controller.PlayAnimation(animData.GetAnim(0), true);
    }

    #endregion

}
