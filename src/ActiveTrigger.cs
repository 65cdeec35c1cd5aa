/*
 * Shows or hides the target when the trigger turns on or off, and both may repeat; the show flag
 * decides which of the two shows it.
 */
using UnityEngine;

public class ActiveTrigger : TriggerObject
{
	/// <summary>
	/// 需要激活或失活的目标对象
	/// </summary>
	public GameObject target;
	public bool show = true; //是否是打开
	protected override void OnAwake()
	{
		base.OnAwake();
		multiTurnOn = multiTurnOff = true;
	}

	protected override void TurnOnHandle()
	{
		base.TurnOnHandle();
		SetShow(true);
	}

	protected override void TurnOffHandle()
	{
		base.TurnOffHandle();
		SetShow(false);
	}

	protected virtual void SetShow(bool isShow)
	{
		if (null == target)
		{ 
			target = gameObject;
		}
		// With show true, turning on activates the target; with show false it is inverted, so
		// turning on deactivates it and turning off activates it.
		target.SetActive(show == true ? isShow : !isShow);
	}
}
