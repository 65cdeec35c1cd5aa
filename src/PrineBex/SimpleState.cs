/*
 * Groups BaseActions under one state. Enter, update, fixed update and exit each run the base
 * handling first, then hand the actions list to the matching DoStates extension, so the listed
 * actions follow this state's lifecycle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 同时被调用的BaseAction合集
/// </summary>
namespace PrineBex
{
	public class SimpleState : BaseEgoState
	{
		#region 变量

		/// <summary> 状态内动作列表 </summary>
		public List<BaseAction> actions;

		#endregion

		#region State 生命周期

           protected override void OnEnterHandle()
		{
			base.OnEnterHandle();
			this.DoStatesEnter(actions);
		}

		protected override void OnUpdateHandle()
		{
			base.OnUpdateHandle();
			this.DoStatesUpdate(actions);
		}

		protected override void OnFixedUpdateHandle()
		{
			base.OnFixedUpdateHandle();
			this.DoStatesFixedUpdate(actions);
		}

		protected override void OnExitHandle()
		{
			base.OnExitHandle();
			this.DoStatesExit(actions);
		}

		#endregion
	}
}
