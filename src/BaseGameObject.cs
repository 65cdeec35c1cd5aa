/// <summary>
/// 可聚焦的游戏对象：聚焦时把手柄输入转给 OnButtonHandle / OnMoveHandle / OnAxisPressHandle
/// </summary>
public class BaseGameObject : BaseObject, IFocus
{
    /// <summary>
    /// Focus type is normal unless a subclass overrides it.
    /// </summary>
    public virtual FocusManager.FocusType FocusType => FocusManager.FocusType.normal;

    protected void EnterFocus()
    {
        // Once focused, controller input reaches the handlers below.
        Visitor.Focus.EnterFocus(this);
    }

    protected void ExitFocus()
    {
        Visitor.Focus.ExitFocus(this);
    }

    public void OnControllerPress(ButtonType type)
    {
        OnButtonHandle(type);
    }

    public void OnControllerMove(float hAxis, float vAxis)
    {
        OnMoveHandle(hAxis, vAxis);
    }

    /// <summary>
    /// Release and right-stick callbacks are empty and not virtual, so subclasses get no such input
    /// through this class.
    /// </summary>
    public void OnControllerRelease(ButtonType type)
    {
    }

    public void OnAxisPress(bool left, bool right, bool up, bool down)
    {
        OnAxisPressHandle(left, right, up, down);
    }

    public void OnRightStickAxisPress(bool left, bool right, bool up, bool down)
    {
    }

    public void OnAxisRelease(bool left, bool right, bool up, bool down)
    {
    }

    public void OnRightStickControllerMove(float hAxis, float vAxis)
    {
    }

    /// <summary>
    /// Override points for subclasses: button press, stick movement, and axis direction presses.
    /// </summary>
    protected virtual void OnButtonHandle(ButtonType type)
    {
    }

    protected virtual void OnMoveHandle(float hAxis, float vAxis)
    {
    }

    protected virtual void OnAxisPressHandle(bool left, bool right, bool up, bool down)
    {
    }
}
