/*
 * Empty BaseEgoState subtype that the action components derive from and SimpleState lists.
 */
using UnityEngine;
using UnityEngine.Events;

namespace PrineBex
{
	public class BaseAction : BaseEgoState
	{
		
	}
}
