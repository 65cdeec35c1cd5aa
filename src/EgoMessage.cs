/*
 * Invokes the assigned UnityEvent on every turn-on; repeated turn-on and turn-off are both
 * allowed.
 */
using UnityEngine;
using UnityEngine.Events;

public class EgoMessage : TriggerObject
{
    public UnityEvent handles;
    protected override void OnAwake()
    {
        base.OnAwake();
        multiTurnOn = true;
		multiTurnOff = true;
	}

	protected override void TurnOnHandle()
	{
		base.TurnOnHandle();
        handles.Invoke();
	}
}
