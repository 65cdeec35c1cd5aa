/*
 * Extension methods that animate Unity UI component properties by handing EgoTweenPro.To the
 * owning GameObject, a duration, start and end values, a setter delegate and a TweenClassType tag.
 * The tween engine drives each interpolated value into the setter, which writes it back onto the
 * captured component. Some methods then adjust the returned tweener's plugOptions: snapping,
 * alphaOnly or an axis constraint. The methods share no state; each closure captures only its own
 * target. Single-field variants re-read the current property inside the setter and replace one
 * field, so the other fields keep whatever value they hold at each step.
 */
using UnityEngine;
using UnityEngine.UI;
using PrineBex.Tween;

public static class EgoTweenModuleUI
{
	#region CanvasGroup

	/// <summary>
	/// 透明度
	/// </summary>
	public static EgoTweener TweenFade(this CanvasGroup target, float duration, float startValue, float endValue)
	{
		// A null target throws at the target.gameObject access, before any tweener is built. The
		// setter captures target, so it keeps writing to that same CanvasGroup for the tween's
		// whole life.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				// A CanvasGroup alpha is multiplied into every child graphic, so this fades a
				// whole subtree without touching the children's own colors.
				target.alpha = value;
			}), TweenClassType.alpha);
	}

	#endregion

	#region Graphic

	/// <summary>
	/// 颜色(会影响Alpha)
	/// </summary>
	public static EgoTweener TweenColor(this Graphic target, float duration, Color startValue, Color endValue)
	{
		// All four channels are interpolated together, so alpha moves from startValue.a to
		// endValue.a along with RGB.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Color>(delegate (Color value)
			{
				target.color = value;
			}), TweenClassType.color);
	}

	/// <summary>
	/// 透明度
	/// </summary>
	public static EgoTweener TweenFade(this Graphic target, float duration, float startValue, float endValue)
	{
		// The float start is packed into a Color with zero RGB. Only the alpha of each
		// interpolated value is read in the setter, so those zeros never reach the graphic.
		var tweener = EgoTweenPro.To(target.gameObject,
			duration,
			new Color(0, 0, 0, startValue),
			endValue,
			new DOSetter<Color>(delegate (Color value)
			{
				// The current color is read on every step, so RGB changes made elsewhere during
				// the fade are kept. Color is a struct, so the edited copy must be assigned back
				// or nothing changes.
				Color color = target.color;
				color.a = value.a;
				target.color = color;
			}), TweenClassType.alpha);
		// The option is set on the tweener returned by To, before it goes back to the caller.
		tweener.plugOptions.alphaOnly = true;
		return tweener;
	}

	#endregion

	#region Image

	/// <summary>
	/// fillAmout
	/// </summary>
	public static EgoTweener TweenFillAmount(this Image target, float duration, float startValue, float endValue)
	{
		// Only endValue is clamped into the fill range. For example, 1.5 becomes 1 and -0.2
		// becomes 0. startValue passes through unchanged, so a start outside 0 to 1 still reaches
		// fillAmount on early steps.
		if (endValue > 1.0f)
		{
			endValue = 1.0f;
		}
		else if (endValue < 0.0f)
		{
			endValue = 0.0f;
		}
		// The clamped endValue is the one handed to the tweener.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				target.fillAmount = value;
			}), TweenClassType.fillAmount);
	}

	#endregion

	#region RawImage

	/// <summary>
	/// uvRect
	/// </summary>
	public static EgoTweener TweenUVRect(this RawImage target, float duration, Rect startValue, Rect endValue)
	{
		// The whole Rect is interpolated and assigned, so x, y, width and height all move
		// together.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Rect>(delegate (Rect value)
			{
				target.uvRect = value;
			}), TweenClassType.uvRect);
	}

	/// <summary>
	/// uvRect.X
	/// </summary>
	public static EgoTweener TweenUVRectX(this RawImage target, float duration, float startValue, float endValue)
	{
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				// Rect is a struct. The current uvRect is copied, one field is edited and the copy
				// is written back, so the other three fields keep their live values. TweenUVRectY,
				// W and H below follow the same pattern.
				Rect rect = target.uvRect;
				rect.x = value;
				target.uvRect = rect;
			}), TweenClassType.uvRectX);
	}

	/// <summary>
	/// uvRect.Y
	/// </summary>
	public static EgoTweener TweenUVRectY(this RawImage target, float duration, float startValue, float endValue)
	{
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				Rect rect = target.uvRect;
				rect.y = value;
				target.uvRect = rect;
			}), TweenClassType.uvRectY);
	}

	/// <summary>
	/// uvRect.W
	/// </summary>
	public static EgoTweener TweenUVRectW(this RawImage target, float duration, float startValue, float endValue)
	{
		// Width is the horizontal UV span. Animating it with a fixed x stretches or shrinks the
		// sampled region from its left edge.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				Rect rect = target.uvRect;
				rect.width = value;
				target.uvRect = rect;
			}), TweenClassType.uvRectW);
	}

	/// <summary>
	/// uvRect.H
	/// </summary>
	public static EgoTweener TweenUVRectH(this RawImage target, float duration, float startValue, float endValue)
	{
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				Rect rect = target.uvRect;
				rect.height = value;
				target.uvRect = rect;
			}), TweenClassType.uvRectH);
	}

	#endregion

	#region LayoutElement

	/// <summary>
	/// LayoutElement flexibleSize
	/// </summary>
	public static EgoTweener TweenFlexibleSize(this LayoutElement target, float duration, Vector2 startValue, Vector2 endValue, bool snapping = false)
	{
		// With the Vector2 overload, To returns a Vector2Tweener, whose plugOptions carries the
		// snapping flag set below.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				// x drives flexibleWidth and y drives flexibleHeight, each assigned separately on
				// every step.
				target.flexibleWidth = value.x;
				target.flexibleHeight = value.y;
			}), TweenClassType.flexible);
		tweener.plugOptions.snapping = snapping;
		return tweener;
	}

	/// <summary>
	/// LayoutElement minSize
	/// </summary>
	public static EgoTweener TweenMinSize(this LayoutElement target, float duration, Vector2 startValue, Vector2 endValue, bool snapping = false)
	{
		// This has the same shape as TweenFlexibleSize, writing minWidth and minHeight from x and
		// y.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.minWidth = value.x;
				target.minHeight = value.y;
			}), TweenClassType.minSize);
		tweener.plugOptions.snapping = snapping;
		return tweener;
	}

	/// <summary>
	/// LayoutElement preferredSize
	/// </summary>
	public static EgoTweener TweenPreferredSize(this LayoutElement target, float duration, Vector2 startValue, Vector2 endValue, bool snapping = false)
	{
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.preferredWidth = value.x;
				target.preferredHeight = value.y;
			}), TweenClassType.preferredSize);
		tweener.plugOptions.snapping = snapping;
		return tweener;
	}

	#endregion

	#region Outline

	/// <summary>
	/// Outline颜色(会影响Alpha)
	/// </summary>
	public static EgoTweener TweenColor(this Outline target, float duration, Color startValue, Color endValue)
	{
		// This tweens the Outline's effectColor rather than a Graphic color, and it uses the same
		// color tag as Graphic.TweenColor.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Color>(delegate (Color value)
			{
				target.effectColor = value;
			}), TweenClassType.color);
	}

	/// <summary>
	/// Outline透明度
	/// </summary>
	public static EgoTweener TweenFade(this Outline target, float duration, float startValue, float endValue)
	{
		// This mirrors Graphic.TweenFade: a zero-RGB start Color carries the float, and only the
		// alpha channel is copied into effectColor.
		var tweener = EgoTweenPro.To(target.gameObject,
			duration,
			new Color(0, 0, 0, startValue),
			endValue,
			new DOSetter<Color>(delegate (Color value)
			{
				Color color = target.effectColor;
				color.a = value.a;
				target.effectColor = color;
			}), TweenClassType.alpha);
		tweener.plugOptions.alphaOnly = true;
		return tweener;
	}

	/// <summary>
	/// Outline描边大小
	/// </summary>
	public static EgoTweener TweenEffectDistance(this Outline target, float duration, Vector2 startValue, Vector2 endValue)
	{
		// effectDistance is the outline's offset vector, and it is assigned whole on every step.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.effectDistance = value;
			}), TweenClassType.scale);
	}

	#endregion

	#region RectTransform

	/// <summary>
	/// 设置anchoredPosition
	/// </summary>
	public static EgoTweener TweenAnchorPos(this RectTransform target, float duration, Vector2 startValue, Vector2 endValue, bool snapping = false)
	{
		// snapping defaults to false. It is stored on the tweener's plugOptions after
		// construction.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.anchoredPosition = value;
			}), TweenClassType.anchoredPosition);
		tweener.plugOptions.snapping = snapping;
		return tweener;
	}

	/// <summary>
	/// 设置anchoredPosition的X
	/// </summary>
	public static EgoTweener TweenAnchorPosX(this RectTransform target, float duration, float startValue, float endValue, bool snapping = false)
	{
		// Both ends are padded with a zero Y, and the setter copies only value.x. For example,
		// startValue 10 and endValue 50 give (10,0) and (50,0). A step value of (30,0) writes x =
		// 30 and leaves the live y unchanged.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			new Vector2(startValue, 0.0f),
			new Vector2(endValue, 0.0f),
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				Vector2 anchor = target.anchoredPosition;
				anchor.x = value.x;
				target.anchoredPosition = anchor;
			}), TweenClassType.anchorPosX);
		tweener.plugOptions.snapping = snapping;
		// The X constraint is set together with snapping, so the tweener is tagged as moving only
		// the first component.
		tweener.plugOptions.axisConstraint = AxisConstraint.X;
		return tweener;
	}

	/// <summary>
	/// 设置anchoredPosition的Y
	/// </summary>
	public static EgoTweener TweenAnchorPosY(this RectTransform target, float duration, float startValue, float endValue, bool snapping = false)
	{
		// This mirrors TweenAnchorPosX with the roles swapped. X is padded with zero, only value.y
		// is written, and AxisConstraint.Y is set.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			new Vector2(0.0f, startValue),
			new Vector2(0.0f, endValue),
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				Vector2 anchor = target.anchoredPosition;
				anchor.y = value.y;
				target.anchoredPosition = anchor;
			}), TweenClassType.anchorPosY);
		tweener.plugOptions.snapping = snapping;
		tweener.plugOptions.axisConstraint = AxisConstraint.Y;
		return tweener;
	}

	/// <summary>
	/// 设置RectTransform的anchoredPosition3D
	/// </summary>
	public static EgoTweener TweenAnchorPos3D(this RectTransform target, float duration, Vector3 startValue, Vector3 endValue, bool snapping = false)
	{
		// anchoredPosition3D includes z, so this variant also moves the rect along its depth axis.
		Vector3Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector3>(delegate (Vector3 value)
			{
				target.anchoredPosition3D = value;
			}), TweenClassType.anchorPos3D);
		tweener.plugOptions.snapping = snapping;
		return tweener;
	}

	/// <summary>
	/// 设置RectTransform的anchoredPosition3D.X
	/// </summary>
	public static EgoTweener TweenAnchorPos3DX(this RectTransform target, float duration, float startValue, float endValue, bool snapping = false)
	{
		// The 3D single-axis variants pad the two unused components with zero and copy back only
		// the constrained one. The live values are kept for the rest.
		Vector3Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			new Vector3(startValue, 0.0f, 0.0f),
			new Vector3(endValue, 0.0f, 0.0f),
			new DOSetter<Vector3>(delegate (Vector3 value)
			{
				Vector3 anchor = target.anchoredPosition3D;
				anchor.x = value.x;
				target.anchoredPosition3D = anchor;
			}), TweenClassType.anchorPos3DX);
		tweener.plugOptions.snapping = snapping;
		tweener.plugOptions.axisConstraint = AxisConstraint.X;
		return tweener;
	}

	/// <summary>
	/// 设置RectTransform的anchoredPosition3D.Y
	/// </summary>
	public static EgoTweener TweenAnchorPos3DY(this RectTransform target, float duration, float startValue, float endValue, bool snapping = false)
	{
		Vector3Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			new Vector3(0.0f, startValue, 0.0f),
			new Vector3(0.0f, endValue, 0.0f),
			new DOSetter<Vector3>(delegate (Vector3 value)
			{
				Vector3 anchor = target.anchoredPosition3D;
				anchor.y = value.y;
				target.anchoredPosition3D = anchor;
			}), TweenClassType.anchorPos3DY);
		tweener.plugOptions.snapping = snapping;
		tweener.plugOptions.axisConstraint = AxisConstraint.Y;
		return tweener;
	}

	/// <summary>
	/// 设置RectTransform的anchoredPosition3D.Z
	/// </summary>
	public static EgoTweener TweenAnchorPos3DZ(this RectTransform target, float duration, float startValue, float endValue, bool snapping = false)
	{
		// Only value.z is copied, so x and y stay wherever the RectTransform holds them on each
		// step.
		Vector3Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			new Vector3(0.0f, 0.0f, startValue),
			new Vector3(0.0f, 0.0f, endValue),
			new DOSetter<Vector3>(delegate (Vector3 value)
			{
				Vector3 anchor = target.anchoredPosition3D;
				anchor.z = value.z;
				target.anchoredPosition3D = anchor;
			}), TweenClassType.anchorPos3DZ);
		tweener.plugOptions.snapping = snapping;
		tweener.plugOptions.axisConstraint = AxisConstraint.Z;
		return tweener;
	}

	/// <summary>
	/// 设置RectTransform的anchorMax
	/// </summary>
	public static EgoTweener TweenAnchorMax(this RectTransform target, float duration, Vector2 startValue, Vector2 endValue, bool snapping = false)
	{
		// anchorMax is assigned whole, so both of its components move together.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.anchorMax = value;
			}), TweenClassType.anchorMax);
		tweener.plugOptions.snapping = snapping;
		return tweener;
	}

	/// <summary>
	/// 设置RectTransform的anchorMin
	/// </summary>
	public static EgoTweener TweenAnchorMin(this RectTransform target, float duration, Vector2 startValue, Vector2 endValue, bool snapping = false)
	{
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.anchorMin = value;
			}), TweenClassType.anchorMin);
		tweener.plugOptions.snapping = snapping;
		return tweener;
	}

	/// <summary>
	/// 设置RectTransform的pivot
	/// </summary>
	public static EgoTweener TweenPivot(this RectTransform target, float duration, Vector2 endValue)
	{
		// The start is target.pivot as read when this method is called. Pivot changes made before
		// the tween runs are not picked up.
		return EgoTweenPro.To(target.gameObject,
			duration,
			target.pivot,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.pivot = value;
			}), TweenClassType.pivot);
	}

	/// <summary>
	/// 设置RectTransform的pivot的X
	/// </summary>
	public static EgoTweener TweenPivotX(this RectTransform target, float duration, float endValue)
	{
		// Unlike the anchor variants, this setter assigns the whole interpolated vector. The
		// pivot's Y is therefore whatever the tweener produces for that axis under the X
		// constraint. The start is the current pivot and the end pairs endValue with a zero Y.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			target.pivot,
			new Vector2(endValue, 0.0f),
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.pivot = value;
			}), TweenClassType.pivotX);
		tweener.plugOptions.axisConstraint = AxisConstraint.X;
		return tweener;
	}

	/// <summary>
	/// 设置RectTransform的pivot的Y
	/// </summary>
	public static EgoTweener TweenPivotY(this RectTransform target, float duration, float endValue)
	{
		// This is the Y counterpart of TweenPivotX. The end pairs a zero X with endValue, and the
		// whole interpolated vector is assigned to pivot.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			target.pivot,
			new Vector2(0.0f, endValue),
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.pivot = value;
			}), TweenClassType.pivotY);
		tweener.plugOptions.axisConstraint = AxisConstraint.Y;
		return tweener;
	}

	/// <summary>
	/// 设置RectTransform的sizeDelta
	/// </summary>
	public static EgoTweener TweenSizeDelta(this RectTransform target, float duration, Vector2 startValue, Vector2 endValue, bool snapping = false)
	{
		// sizeDelta is assigned whole, so width and height offsets change together.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				target.sizeDelta = value;
			}), TweenClassType.sizeDelta);
		tweener.plugOptions.snapping = snapping;
		return tweener;
	}

	#endregion

	#region ScrollRect

	/// <summary>
	/// normalizedPos
	/// </summary>
	public static EgoTweener TweenNormalizedPos(this ScrollRect target, float duration, Vector2 startValue, Vector2 endValue, bool snapping = false)
	{
		// x and y of the tweened vector map to the horizontal and vertical scroll positions.
		Vector2Tweener tweener = EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<Vector2>(delegate (Vector2 value)
			{
				// The two positions are set one after the other in separate assignments on every
				// step.
				target.horizontalNormalizedPosition = value.x;
				target.verticalNormalizedPosition = value.y;
			}), TweenClassType.normalizedPos);
		tweener.plugOptions.snapping = snapping;
		return tweener;
	}

	/// <summary>
	/// normalizedPos.H
	/// </summary>
	public static EgoTweener TweenHorizontalNormalizedPos(this ScrollRect target, float duration, float startValue, float endValue)
	{
		// This drives only the horizontal position and leaves the vertical scroll untouched.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				target.horizontalNormalizedPosition = value;
			}), TweenClassType.horizontalNormalizedPos);
	}

	/// <summary>
	/// normalizedPos.V
	/// </summary>
	public static EgoTweener TweenVerticalNormalizedPos(this ScrollRect target, float duration, float startValue, float endValue)
	{
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				target.verticalNormalizedPosition = value;
			}), TweenClassType.verticalNormalizedPos);
	}

	#endregion

	#region Scrollbar

	/// <summary>
	/// Scrollbar value
	/// </summary>
	public static EgoTweener TweenValue(this Scrollbar target, float duration, float startValue, float endValue)
	{
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				target.value = value;
			}), TweenClassType.scrollValue);
	}

	/// <summary>
	/// Scrollbar size
	/// </summary>
	public static EgoTweener TweenSize(this Scrollbar target, float duration, float startValue, float endValue)
	{
		// size is the handle length of the Scrollbar. The method shares the scrollValue tag with
		// TweenValue above.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				target.size = value;
			}), TweenClassType.scrollValue);
	}

	#endregion

	#region Slider

	/// <summary>
	/// Slider value
	/// </summary>
	public static EgoTweener TweenValue(this Slider target, float duration, float startValue, float endValue)
	{
		// The Slider's value is assigned directly on each step.
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				target.value = value;
			}), TweenClassType.sliderValue);
	}

	#endregion

	#region EgoUIProgressBar

	/// <summary>
	/// EgoUIProgressBar value
	/// </summary>
	public static EgoTweener TweenValue(this EgoUIProgressBar target, float duration, float startValue, float endValue)
	{
		return EgoTweenPro.To(target.gameObject,
			duration,
			startValue,
			endValue,
			new DOSetter<float>(delegate (float value)
			{
				// Each interpolated value is forwarded to the progress bar's Set method, always
				// with false as the second argument.
				target.Set(value, false);
			}), TweenClassType.sliderValue);
	}

	#endregion
}
