/*
 * Drives a group of EgoTweener components on a target object as one unit, using this object when
 * no target is set and optionally including children. Every bulk operation gathers tweeners
 * through GetTweeners and acts only on those whose tweenGroup equals this component's. Play counts
 * the matching tweeners in mActive and hooks OnFinished to each, so the onFinished list runs once
 * the last of them reports done. Play also keeps the tweeners in mTweens, which Update polls to
 * deactivate the target once the group has stopped, and then clears.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
// 播放指定动画
// Play the specified Tweener.
[ExecuteInEditMode]
[AddComponentMenu("Ego/Interaction/Play Tween")]
public class EgoPlayTween : BaseObject
{
	/// <summary>
	/// Non-null only while onFinished callbacks run, so handlers can read which component fired
	/// them; while it is set, another component's completion does not run its own list.
	/// </summary>
	public static EgoPlayTween current;
	//播放的对象
	public GameObject tweenTarget;
	//tween的组
	public int tweenGroup = 0;
	//如果active时候禁用，激活时候怎么处理
	public ResetOnPlay onActivation = ResetOnPlay.ContinueFromCurrent;
	//禁止时候action的操作
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum ResetOnPlay
	{
		ContinueFromCurrent,
		RestartTween,
		RestartIfNotPlaying,
	}
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public EgoTweener.Direction playDirection = EgoTweener.Direction.Forward;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	//包含子节点，用于多个动画一起播放
	public bool includeChildren = false;
	//触发事件列表
	[HideInInspector]
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	/// <summary>
	/// Set by Play and cleared by Update once no matching tweener is enabled; null means Update has
	/// nothing to watch.
	/// </summary>
	private EgoTweener[] mTweens;
	/// <summary>
	/// Number of matching tweeners started by the last Play; OnFinished counts it down.
	/// </summary>
	private int mActive = 0;
	protected override void OnStart()
	{
		base.OnStart();
		if (tweenTarget == null) tweenTarget = gameObject;
	}

	private void Update()
	{
		if (disableWhenFinished != DisableCondition.DoNotDisable && mTweens != null)
		{
			bool isFinished = true;
			bool properDirection = true;
			for (int i = 0, imax = mTweens.Length; i < imax; ++i)
			{
				EgoTweener egoTweener = mTweens[i];
				if (egoTweener.tweenGroup != tweenGroup) continue;

				// One enabled matching tweener means the group is still running, so the check
				// repeats next frame.
				if (egoTweener.enabled)
				{
					isFinished = false;
					break;
				}

				// Compares the numeric value of each stopped tweener's direction with
				// disableWhenFinished, so the target is deactivated only if every matching tweener
				// ended in the requested direction.
				if ((int)egoTweener.direction != (int)disableWhenFinished)
				{
					properDirection = false;
				}
			}
			if (isFinished)
			{
				if (properDirection)
				{
					EgoTool.SetActive(tweenTarget, false);
				}
				// Polling stops even when the direction did not match, which leaves the target
				// active.
				mTweens = null;
			}
		}
	}

	private GameObject TweenTarget
	{
		get
		{
			return (tweenTarget == null) ? gameObject : tweenTarget;
		}
	}
	public void Play(bool forward)
	{
		mActive = 0;
		GameObject go = TweenTarget;
		// An inactive target is skipped unless ifDisabledOnPlay is EnableThenPlay, in which case
		// it is activated first.
		if (!EgoTool.IsActive(go))
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay)
			{
				return;
			}
			EgoTool.SetActive(go, true);
		}
		mTweens = GetTweeners();
		if (mTweens.Length == 0)
		{
			// With no tweeners nothing can finish, so the target is deactivated at once if
			// requested; onFinished never runs in this case.
			if (disableWhenFinished != DisableCondition.DoNotDisable)
			{
				EgoTool.SetActive(go, false);
			}
		}
		else
		{
			bool activated = false;
			if (playDirection == EgoTweener.Direction.Reverse)
			{
				// A Reverse playDirection flips the request, so PlayForward plays the tweeners
				// backward.
				forward = !forward;
			}
			for (int i = 0, imax = mTweens.Length; i < imax; ++i)
			{
				EgoTweener tw = mTweens[i];
				if (tw.tweenGroup != tweenGroup) continue;
				if (!activated && !EgoTool.IsActive(go))
				{
					activated = true;
					EgoTool.SetActive(go, true);
				}
				// Only group members are counted; if none match, mActive stays 0 and OnFinished is
				// never reached.
				mActive++;
				if (playDirection == EgoTweener.Direction.Toggle)
				{
					tw.AddOnFinished(OnFinished, true);
					tw.Toggle();
				}
				else
				{
					// RestartTween always calls Replay before Play, while RestartIfNotPlaying
					// calls it only for tweeners that are currently disabled.
					if (onActivation == ResetOnPlay.RestartTween || (onActivation == ResetOnPlay.RestartIfNotPlaying && !tw.enabled))
					{
						tw.Replay(forward);
					}
					tw.AddOnFinished(OnFinished, true);
					tw.Play(forward);
				}
			}
		}
	}
	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}
	public void Stop()
	{
		Stop(false);
	}
	/// <summary>
	/// The resetToBegining flag is passed unchanged to every matching tweener.
	/// </summary>
	public void Stop(bool resetToBegining)
	{
		EgoTweener[] tws = GetTweeners();
		for (int i = 0, imax = tws.Length; i < imax; ++i)
		{
			EgoTweener tw = tws[i];
			if (tw.tweenGroup != tweenGroup) continue;
			tw.Stop(resetToBegining);
		}
	}

	public EgoTweener[] GetTweeners()
	{
		if (!includeChildren)
		{
			return TweenTarget.GetComponents<EgoTweener>();
		}
		return TweenTarget.GetComponentsInChildren<EgoTweener>();
	}

	public List<EgoTweener> GetGroupTweeners()
	{
		List<EgoTweener> groupTws = new List<EgoTweener>();
		EgoTweener[] tws = GetTweeners();
		foreach (var tw in tws)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			groupTws.Add(tw);
		}
		return groupTws;
	}

	public void Toggle()
	{
		EgoTweener[] tws = GetTweeners();
		for (int i = 0, imax = tws.Length; i < imax; ++i)
		{
			EgoTweener egoTweener = tws[i];
			if (egoTweener.tweenGroup != tweenGroup) continue;
			egoTweener.Toggle();
		}
	}

	public void SetUpFactor(float factor)
	{
		EgoTweener[] tws = GetTweeners();
		for (int i = 0, imax = tws.Length; i < imax; ++i)
		{
			EgoTweener egoTweener = tws[i];
			if (egoTweener.tweenGroup != tweenGroup) continue;
			egoTweener.SetUpFactor(factor);
		}
	}
	public void SetupToBeginning()
	{
		EgoTweener[] tws = GetTweeners();
		for (int i = 0, imax = tws.Length; i < imax; ++i)
		{
			EgoTweener egoTweener = tws[i];
			if (egoTweener.tweenGroup != tweenGroup) continue;
			egoTweener.SetupToBeginning();
		}
	}

	public void SetupToEnd()
	{
		EgoTweener[] tws = GetTweeners();
		for (int i = 0, imax = tws.Length; i < imax; ++i)
		{
			EgoTweener egoTweener = tws[i];
			if (egoTweener.tweenGroup != tweenGroup) continue;
			egoTweener.SetupToEnd();
		}
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}
	public void RemoveOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Remove(onFinished, del);
	}
	public void RemoveAllOnFinished()
	{
		onFinished.Clear();
	}
	private void OnFinished()
	{
		// Pre-decrement means that with three tweeners, only the third completion takes mActive
		// from 1 to 0 and fires the list.
		if (--mActive == 0 && current == null)
		{
			current = this;
			EventDelegate.Execute(onFinished);
			current = null;
		}
	}
	public void SetTweenDelay(float delay)
	{
		// Overwrites the delay on every group member, whereas AddTweenDelay adds to each member's
		// existing delay.
		List<EgoTweener> tws = GetGroupTweeners();
		for (int i = 0; i < tws.Count; i++)
		{
			tws[i].delay = delay;
		}
	}
	public void AddTweenDelay(float delay)
	{
		List<EgoTweener> tws = GetGroupTweeners();
		for (int i = 0; i < tws.Count; i++)
		{
			tws[i].delay += delay;
		}
	}
}
