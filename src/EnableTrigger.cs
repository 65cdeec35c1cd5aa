/*
 * Sets the enabled flag of every listed behaviour to enable on turn-on, and to the opposite value
 * on turn-off.
 */
using UnityEngine;

public class EnableTrigger : TriggerObject
{
	public Behaviour[] scripts;

	public bool enable;

	protected override void TurnOnHandle()
	{
		base.TurnOnHandle();
		SetEnable(enable);
	}

	protected override void TurnOffHandle()
	{
		base.TurnOffHandle();
		SetEnable(!enable);
	}

	private void SetEnable(bool value)
	{
		foreach(Behaviour x in scripts)
		{
			x.enabled = value;
		}
	}
}
