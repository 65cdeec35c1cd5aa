/*
 * Plays a hint through four animation slots: 0 is an idle loop, 1 opens, 2 loops while open and 3
 * closes. A finish event from controlArea, or a direct ShowHint call, starts the sequence. _isOpen
 * blocks restarts until the close animation completes, and focus is entered on open and exited on
 * close or disable.
 */
using UnityEngine;

public class HintTipItem : BaseGameObject
{
    public ControlArea controlArea;
    public SkAnimData hintAnim;
    public float closeDelay;

    /// <summary>
    /// This is true from ShowHint until the close animation reports completion.
    /// </summary>
    private bool _isOpen;

    protected override void OnAwake()
    {
        base.OnAwake();
        controlArea.finishHandles.AddListener(OnShowHintHandle);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Resets to the idle loop with _isOpen cleared each time the object is enabled.
        OnClosedFinish();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ExitFocus();
    }

    private void OnShowHintHandle()
    {
        ShowHint();
    }

    public void ShowHint()
    {
        if (_isOpen)
        {
            return;
        }
        _isOpen = true;
        // Drops a close that is still pending from a previous showing.
        CancelInvoke("CloseHint");

        hintAnim.Controller.PlayAnimation(hintAnim.GetAnim(1), false, OnShowFinish);
        EnterFocus();
    }
    private void OnShowFinish()
    {
        hintAnim.Controller.PlayAnimation(hintAnim.GetAnim(2), true);
        // The hint closes automatically closeDelay seconds after the open loop starts.
        Invoke("CloseHint", closeDelay);
    }

    public void CloseHint()
    {
        hintAnim.Controller.PlayAnimation(hintAnim.GetAnim(3), false, OnClosedFinish);
    }
    private void OnClosedFinish()
    {
        _isOpen = false;
        hintAnim.Controller.PlayAnimation(hintAnim.GetAnim(0), true);
        ExitFocus();
    }
}
