/*
 * Reports through IsBusy whether the trigger is on: turning on sets it and turning off clears it.
 */
using UnityEngine;

/// <summary>
/// 繁忙触发器
/// </summary>
public class BusyTrigger : TriggerObject
{
	private bool isBusy;

	protected override void TurnOnHandle()
	{
		base.TurnOnHandle();
		isBusy = true;
	}

	protected override void TurnOffHandle()
	{
		base.TurnOffHandle();
		isBusy = false;
	}

	public bool IsBusy
	{
		get
		{
			return isBusy;
		}
	}
}
