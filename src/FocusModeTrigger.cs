/*
 * Sets the view visibility to 0 on turn-on and 1 on turn-off when isEnter is true, and the reverse
 * when it is false.
 */
using UnityEngine;

public class FocusModeTrigger : TriggerObject
{
    public bool isEnter = true;
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        Visitor.View.SetVisibility(isEnter ? 0 : 1);
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        Visitor.View.SetVisibility(isEnter ? 1 : 0);
    }
}
