/*
 * Combines a vertical move and a scale into a jump. MoveIn starts above, at Screen.height times
 * targetScale and scaled to targetScale, then lands at the current position at scale 1; MoveOut
 * reverses both.
 */
using UnityEngine;
using PrineBex;

/// <summary>
/// 跳动效果
/// </summary>
public class JumpMotion : SimpleMotion
{
	public float targetScale = 1.5f;
	public MotionType motionType = MotionType.MoveIn;
	protected override void OnInitEffectHandle()
	{
		base.OnInitEffectHandle();
		var target = TweenTarget;
		var position = target.transform.localPosition;
		var scale = target.transform.localScale;
		Vector2 from = position;
		Vector2 to = position;
		Vector2 mCurPos = position;
		Vector2 fromScale, toScale;
		fromScale = toScale = scale;

		// With the default targetScale of 1.5 on a 1080-pixel screen, the off-screen y is 1620.
		var height = Screen.height * targetScale;
		bool isMoveIn = motionType == MotionType.MoveIn;
		var tweenPos = this.AddEffect<TweenPosition>();
		{
			from.y = isMoveIn ? height : mCurPos.y;
			to.y = isMoveIn ? mCurPos.y : height;
			tweenPos.from = from;
			tweenPos.to = to;
		}
		var tweenScale = this.AddEffect<TweenScale>();
		{
			fromScale.x = isMoveIn ? targetScale : 1;
			toScale.x = isMoveIn ? 1 : targetScale;
			fromScale.y = isMoveIn ? targetScale : 1;
			toScale.y = isMoveIn ? 1 : targetScale;
			tweenScale.from = fromScale;
			tweenScale.to = toScale;
		}
	}
}
