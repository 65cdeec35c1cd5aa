/*
 * Randomised Spine idle. On enter it plays one random lazy clip; each time that clip ends, it
 * plays a random looping idle clip and schedules the next lazy clip after randomTimeMin to
 * randomTimeMax seconds, until exit cancels the pending Invoke. With no lazy clips it only loops
 * an idle clip. StartDelayLazy checks IsEnter, so a clip that ends after exit does not reschedule.
 */
using Spine.Unity;
using UnityEngine;

namespace PrineBex
{
	public class LazyAnimAction : BaseAction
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
		public string[] idleAnims;

		/// <summary> 等待动画 </summary>
		[SpineName("skAnim")]
		public string[] lazyAnims;

		/// <summary> 等待动画的随机时间 </summary>
		public float randomTimeMin = 3f;
		public float randomTimeMax = 5f;

		/// <summary> 是否保持上一次的Mix过渡 </summary>
		public bool keepMixOnEnter = true;

		private int seed;

		#endregion

		protected override void OnEnterHandle()
		{
			base.OnEnterHandle();

			if (HasLazyAnim)
			{
				// The current mix is kept only when the enter came with justUnlock and
				// keepMixOnEnter is set. Otherwise the default mix is set to 0, the lazy clip is
				// applied at once and the old mix is restored, so the clip starts without blending
				// from the previous pose.
				bool useCurrentMix = EnterProperty.justUnlock ? keepMixOnEnter : false;
				seed = Random.Range(1, 10);
				float lastDefaultMix = 0f;

				//关闭Mix效果
				if (!useCurrentMix)
				{
					lastDefaultMix = SpineAnimControl.GetDefaultMix(SkAnim);
                    SpineAnimControl.SetDefaultMix(SkAnim, 0f);
				}

				PlayLazyAnim();

				if (!useCurrentMix)
				{
					//立刻刷新动画
					SpineAnimControl.UpdateAnimationImmediately(SkAnim);

					//恢复Mix效果
					SpineAnimControl.SetDefaultMix(SkAnim, lastDefaultMix);
				}
			}
			else
			{
				PlayNormalAnim();
			}
		}

		protected override void OnExitHandle()
		{
			base.OnExitHandle();
			CloseLazyDelay();
		}

		private void StartDelayLazy()
		{
			if (!IsEnter) { return; }

			CancelInvoke("PlayLazyAnim");
			var delay = Random.Range(randomTimeMin, randomTimeMax);
			Invoke("PlayLazyAnim", delay);
		}

		private void PlayLazyAnim()
		{
			if (lazyAnims.Length == 0) { return; }
			// Pre-increment gives each lazy pick a new seed (for example 4, then 5), while
			// PlayNormalAnim reuses the current seed.
			var randomIndex = EgoTool.RandomRange(0, lazyAnims.Length, ++seed);
			var targetAnim = lazyAnims[randomIndex];
            SpineAnimControl.PlayAnimation(SkAnim, targetAnim, false, LazyAnimFinish);
		}

		private void LazyAnimFinish()
		{
			PlayNormalAnim();
			StartDelayLazy();
		}

		private void PlayNormalAnim()
		{
			if (idleAnims.Length == 0) { return; }
			var randomIndex = EgoTool.RandomRange(0, idleAnims.Length, seed);
			var targetAnim = idleAnims[randomIndex];
            SpineAnimControl.PlayAnimation(SkAnim, targetAnim, true);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

            // 清除动画记录
            SpineAnimControl.Remove(SkAnim);
		}

		#region 辅助属性

		private bool HasLazyAnim
		{
			get { return lazyAnims.Length > 0; }
		}

		public ISkeletonAnimation SkAnim
		{
			get
			{
				if (skAnim == null) {
					skAnim = transform;
				}

				return _animation ?? (_animation = skAnim.GetComponent<ISkeletonAnimation>());
			}
		}

		#endregion

		/// <summary> 关闭延时 </summary>
		private void CloseLazyDelay()
		{
			CancelInvoke("PlayLazyAnim");
		}
	}
}
