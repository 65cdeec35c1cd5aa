/*
 * Plays one looping idle Spine clip when the state is entered, and clears the animation record for
 * that skeleton when the component is destroyed.
 */
using Spine.Unity;
using UnityEngine;

namespace PrineBex
{
	public class AnimAction : BaseAction
	{
		#region 变量

		/// <summary>
		/// 骨骼动画控件
		/// </summary>
		public Component skAnim;

		/// <summary> Spine的interface </summary>
		private ISkeletonAnimation _animation;

		/// <summary> 待机动画 </summary>
		[SpineName("skAnim")]
		public string idleAnim;

		#endregion

		#region 动作处理

		protected override void OnEnterHandle()
		{
			base.OnEnterHandle();
            SpineAnimControl.PlayAnimation(SkAnim, idleAnim, true);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

            // 清除动画记录
            SpineAnimControl.Remove(SkAnim);
		}

		#endregion


		#region 辅助属性

		public ISkeletonAnimation SkAnim
		{
			get
			{
				if (skAnim == null) {
					skAnim = transform;
				}

				// Falls back to this object's own Transform when skAnim is unset. A null lookup is
				// not cached, so it is retried on every access until a skeleton component appears.
				return _animation ?? (_animation = skAnim.GetComponent<ISkeletonAnimation>());
			}
		}
		#endregion
	}
}
