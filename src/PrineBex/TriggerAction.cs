/*
 * Turns its triggers on when the state is entered. On exit it fires exitEvent first and, only if
 * offTriggersWhenExit is set, turns the same triggers off again.
 */
using UnityEngine;
using UnityEngine.Events;

namespace PrineBex
{
	/// <summary>
	/// 开启或关闭触发器，方便多个物体关联逻辑
	/// 触发器，同级State的条件
	/// 即时动作
	/// </summary>
	public class TriggerAction : BaseAction
	{
        public TriggerObject[] triggers;
        public bool offTriggersWhenExit = false;
        public UnityEvent exitEvent;
        protected override void OnEnterHandle()
        {
            base.OnEnterHandle();
          
           EgoTool.TurnTriggers(triggers, true);
        }

        protected override void OnExitHandle()
        {
            base.OnExitHandle();
            exitEvent.Invoke();
            if (offTriggersWhenExit) {
                EgoTool.TurnTriggers(triggers, false);
            }
        }
	}
}
