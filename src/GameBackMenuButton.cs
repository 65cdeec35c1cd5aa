/// <summary>
/// Adds a back action to the menu button. A click, allowed only when the game can pause and the
/// button has control, plays a fly-out clip and then sends a pause button to ObjectControl. An
/// Event_BackMenuButteFlyIn event plays the fly-in clip, which hands control back.
/// </summary>
public class GameBackMenuButton : GameMenuButton
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Visitor.GameEvent.AddListener("Event_BackMenuButteFlyIn", OnFlyIn);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Visitor.GameEvent.RemoveListener("Event_BackMenuButteFlyIn", OnFlyIn);
    }

    void OnFlyIn()
    {
        FlyIn();
    }

    public void OnClickBack()
    {
        if (!Visitor.GameState.CanPause)
        {
            return;
        }

        if (!CanControl)
        {
            return;
        }

        // Control stays off until FlyInFinish, so repeated clicks and the base class hover clips
        // are ignored in the meantime.
        CanControl = false;
        animData.Controller.PlayAnimation(animData.GetAnim(3), false, FlyOutFinish);
        Visitor.Audio.Sound.Play("GameView_MothEnter");
    }

    void FlyOutFinish()
    {
        animData.Controller.PlayAnimation(animData.GetAnim(4), true);

        if (ObjectControl.instance != null)
        {
            ObjectControl.instance.DoGameButton(ButtonType.pause);
        }
    }

    void FlyIn()
    {
        animData.Controller.PlayAnimation(animData.GetAnim(5), false, FlyInFinish);
        Visitor.Audio.Sound.Play("GameView_MothExit");
    }

    void FlyInFinish()
    {
        animData.Controller.PlayAnimation(animData.GetAnim(6), true);
        CanControl = true;
    }
}
