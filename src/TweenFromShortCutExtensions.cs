/*
 * Extension methods that start a tween from a given value back to a target's current state: each
 * takes a duration and a fromValue, reads the matching property from the target at call time as
 * the end value, and forwards both to the same-named Tween method without the From suffix. Because
 * the end value is sampled when the method is called, the property must already hold its final
 * value at that moment. Where a component keeps a pair as two fields, the end value is first
 * assembled into a Color2 or Vector2.
 */
using UnityEngine.UI;
using UnityEngine;
using PrineBex.Tween;

public static class TweenFromShortCutExtensions
{
/// <summary>
/// The end value is read before the inner call runs, so a null target throws on that property read.
/// Example: a camera whose aspect is 1.78, called with fromValue 1, forwards (duration, 1, 1.78).
/// </summary>
public static EgoTweener TweenAspectFrom(this Camera target, float duration,float fromValue)
        {
            return target.TweenAspect(duration, fromValue, target.aspect);
        }

/// <summary>
/// Uses backgroundColor as the end value; this and the other TweenColorFrom overloads are picked by
/// the static type of target.
/// </summary>
public static EgoTweener TweenColorFrom(this Camera target, float duration,Color fromValue)
        {
            return target.TweenColor(duration, fromValue, target.backgroundColor);
        }

/// <summary>
/// Far and near clip planes are read separately, so each tweens on its own without touching the
/// other.
/// </summary>
public static EgoTweener TweenFarClipPlaneFrom(this Camera target, float duration,float fromValue)
        {
            return target.TweenFarClipPlane(duration, fromValue, target.farClipPlane);
        }

public static EgoTweener TweenNearClipPlaneFrom(this Camera target, float duration,float fromValue)
        {
            return target.TweenNearClipPlane(duration, fromValue, target.nearClipPlane);
        }

/// <summary>
/// Reads fieldOfView, the vertical view angle in degrees, as the end value.
/// </summary>
public static EgoTweener TweenFieldOfViewFrom(this Camera target, float duration,float fromValue)
        {
            return target.TweenFieldOfView(duration, fromValue, target.fieldOfView);
        }

/// <summary>
/// Reads orthographicSize, half the vertical view height in world units.
/// </summary>
public static EgoTweener TweenOrthoSizeFrom(this Camera target, float duration,float fromValue)
        {
            return target.TweenOrthoSize(duration, fromValue, target.orthographicSize);
        }

/// <summary>
/// pixelRect is in screen pixels, while the rect used below is the normalized viewport rectangle,
/// so fromValue must use the same units as the property it stands in for.
/// </summary>
public static EgoTweener TweenPixelRectFrom(this Camera target, float duration,Rect fromValue)
        {
            return target.TweenPixelRect(duration, fromValue, target.pixelRect);
        }

public static EgoTweener TweenRectFrom(this Camera target, float duration,Rect fromValue)
        {
            return target.TweenRect(duration, fromValue, target.rect);
        }

/// <summary>
/// End value is the current volume; for example, volume 0.8 with fromValue 0 forwards (duration, 0,
/// 0.8), a fade-in.
/// </summary>
public static EgoTweener TweenVolumeFrom(this AudioSource target, float duration,float fromValue)
        {
            return target.TweenVolume(duration, fromValue, target.volume);
        }

/// <summary>
/// Reads pitch as the end value.
/// </summary>
public static EgoTweener TweenPitchFrom(this AudioSource target, float duration,float fromValue)
        {
            return target.TweenPitch(duration, fromValue, target.pitch);
        }

/// <summary>
/// Light overloads read color, intensity and shadowStrength directly from the light as end values.
/// </summary>
public static EgoTweener TweenColorFrom(this Light target, float duration,Color fromValue)
        {
            return target.TweenColor(duration, fromValue, target.color);
        }

public static EgoTweener TweenIntensityFrom(this Light target, float duration,float fromValue)
        {
            return target.TweenIntensity(duration, fromValue, target.intensity);
        }

public static EgoTweener TweenShadowStrengthFrom(this Light target, float duration,float fromValue)
        {
            return target.TweenShadowStrength(duration, fromValue, target.shadowStrength);
        }

/// <summary>
/// A LineRenderer has separate start and end colours, so both are packed into one Color2 end value,
/// and fromValue must likewise supply both.
/// </summary>
public static EgoTweener TweenColorFrom(this LineRenderer target, float duration,Color2 fromValue)
        {
            return target.TweenColor(duration, fromValue, new Color2(target.startColor, target.endColor));
        }

/// <summary>
/// Reads the trail's time as the end value.
/// </summary>
public static EgoTweener TweenTimeFrom(this TrailRenderer target, float duration,float fromValue)
        {
            return target.TweenTime(duration, fromValue, target.time);
        }

/// <summary>
/// Uses world position; the Local variants below read localPosition instead, so parenting decides
/// which one a caller needs.
/// </summary>
public static EgoTweener TweenMoveFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenMove(duration, fromValue, target.position);
        }

/// <summary>
/// Single-axis forms pass only one component; for example, position (3, 5, 0) with fromValue 0
/// forwards (duration, 0, 3).
/// </summary>
public static EgoTweener TweenMoveXFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenMoveX(duration, fromValue, target.position.x);
        }

public static EgoTweener TweenMoveYFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenMoveY(duration, fromValue, target.position.y);
        }

public static EgoTweener TweenMoveZFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenMoveZ(duration, fromValue, target.position.z);
        }

/// <summary>
/// localPosition is relative to the parent, so the same fromValue lands elsewhere in the world
/// under a moved parent.
/// </summary>
public static EgoTweener TweenLocalMoveFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenLocalMove(duration, fromValue, target.localPosition);
        }

public static EgoTweener TweenLocalMoveXFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenLocalMoveX(duration, fromValue, target.localPosition.x);
        }

public static EgoTweener TweenLocalMoveYFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenLocalMoveY(duration, fromValue, target.localPosition.y);
        }

public static EgoTweener TweenLocalMoveZFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenLocalMoveZ(duration, fromValue, target.localPosition.z);
        }

/// <summary>
/// eulerAngles reads back in the 0..360 range, so an axis set to -30 degrees reports 330, and
/// fromValue 0 then forwards 0 to 330 rather than 0 to -30.
/// </summary>
public static EgoTweener TweenRotateFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenRotate(duration, fromValue, target.eulerAngles);
        }

public static EgoTweener TweenRotateXFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenRotateX(duration, fromValue, target.eulerAngles.x);
        }

public static EgoTweener TweenRotateYFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenRotateY(duration, fromValue, target.eulerAngles.y);
        }

public static EgoTweener TweenRotateZFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenRotateZ(duration, fromValue, target.eulerAngles.z);
        }

/// <summary>
/// The quaternion form takes world rotation directly, avoiding the wrap of Euler readback described
/// above.
/// </summary>
public static EgoTweener TweenRotateQuaternionFrom(this Transform target, float duration,Quaternion fromValue)
        {
            return target.TweenRotateQuaternion(duration, fromValue, target.rotation);
        }

/// <summary>
/// Local Euler angles wrap into 0..360 in the same way as the world ones.
/// </summary>
public static EgoTweener TweenLocalRotateFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenLocalRotate(duration, fromValue, target.localEulerAngles);
        }

public static EgoTweener TweenLocalRotateXFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenLocalRotateX(duration, fromValue, target.localEulerAngles.x);
        }

public static EgoTweener TweenLocalRotateYFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenLocalRotateY(duration, fromValue, target.localEulerAngles.y);
        }

public static EgoTweener TweenLocalRotateZFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenLocalRotateZ(duration, fromValue, target.localEulerAngles.z);
        }

/// <summary>
/// Reads localRotation, the rotation relative to the parent.
/// </summary>
public static EgoTweener TweenLocalRotateQuaternionFrom(this Transform target, float duration,Quaternion fromValue)
        {
            return target.TweenLocalRotateQuaternion(duration, fromValue, target.localRotation);
        }

/// <summary>
/// Scale forms read localScale, since Transform exposes no settable world scale.
/// </summary>
public static EgoTweener TweenScaleFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenScale(duration, fromValue, target.localScale);
        }

public static EgoTweener TweenScaleXFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenScaleX(duration, fromValue, target.localScale.x);
        }

public static EgoTweener TweenScaleYFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenScaleY(duration, fromValue, target.localScale.y);
        }

public static EgoTweener TweenScaleZFrom(this Transform target, float duration,float fromValue)
        {
            return target.TweenScaleZ(duration, fromValue, target.localScale.z);
        }

/// <summary>
/// Shake and punch forms follow the same pattern, passing the local position, local Euler angles or
/// local scale as the third argument.
/// </summary>
public static EgoTweener TweenShakePositionFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenShakePosition(duration, fromValue, target.localPosition);
        }

public static EgoTweener TweenShakeRotationFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenShakeRotation(duration, fromValue, target.localEulerAngles);
        }

public static EgoTweener TweenShakeScaleFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenShakeScale(duration, fromValue, target.localScale);
        }

public static EgoTweener TweenPunchPositionFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenPunchPosition(duration, fromValue, target.localPosition);
        }

public static EgoTweener TweenPunchScaleFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenPunchScale(duration, fromValue, target.localScale);
        }

public static EgoTweener TweenPunchRotationFrom(this Transform target, float duration,Vector3 fromValue)
        {
            return target.TweenPunchRotation(duration, fromValue, target.localEulerAngles);
        }

/// <summary>
/// The colour form reads the full color including alpha, while the fade form below reads only
/// color.a.
/// </summary>
public static EgoTweener TweenColorFrom(this SpriteRenderer target, float duration,Color fromValue)
        {
            return target.TweenColor(duration, fromValue, target.color);
        }

public static EgoTweener TweenFadeFrom(this SpriteRenderer target, float duration,float fromValue)
        {
            return target.TweenFade(duration, fromValue, target.color.a);
        }

/// <summary>
/// CanvasGroup fade reads alpha, which applies to every graphic under the group.
/// </summary>
public static EgoTweener TweenFadeFrom(this CanvasGroup target, float duration,float fromValue)
        {
            return target.TweenFade(duration, fromValue, target.alpha);
        }

/// <summary>
/// Graphic is the base of UI Image, RawImage and Text, so these two overloads reach all of them.
/// </summary>
public static EgoTweener TweenColorFrom(this Graphic target, float duration,Color fromValue)
        {
            return target.TweenColor(duration, fromValue, target.color);
        }

public static EgoTweener TweenFadeFrom(this Graphic target, float duration,float fromValue)
        {
            return target.TweenFade(duration, fromValue, target.color.a);
        }

/// <summary>
/// Image-only form reading fillAmount, normally in 0..1.
/// </summary>
public static EgoTweener TweenFillAmountFrom(this Image target, float duration,float fromValue)
        {
            return target.TweenFillAmount(duration, fromValue, target.fillAmount);
        }

/// <summary>
/// Whole uvRect as end value; the X, Y, W and H forms below read x, y, width and height.
/// </summary>
public static EgoTweener TweenUVRectFrom(this RawImage target, float duration,Rect fromValue)
        {
            return target.TweenUVRect(duration, fromValue, target.uvRect);
        }

public static EgoTweener TweenUVRectXFrom(this RawImage target, float duration,float fromValue)
        {
            return target.TweenUVRectX(duration, fromValue, target.uvRect.x);
        }

public static EgoTweener TweenUVRectYFrom(this RawImage target, float duration,float fromValue)
        {
            return target.TweenUVRectY(duration, fromValue, target.uvRect.y);
        }

public static EgoTweener TweenUVRectWFrom(this RawImage target, float duration,float fromValue)
        {
            return target.TweenUVRectW(duration, fromValue, target.uvRect.width);
        }

public static EgoTweener TweenUVRectHFrom(this RawImage target, float duration,float fromValue)
        {
            return target.TweenUVRectH(duration, fromValue, target.uvRect.height);
        }

/// <summary>
/// LayoutElement stores width and height as separate floats, so the end value is built as a
/// Vector2; for example, flexibleWidth 1 and flexibleHeight 2 give (1, 2).
/// </summary>
public static EgoTweener TweenFlexibleSizeFrom(this LayoutElement target, float duration,Vector2 fromValue)
        {
            return target.TweenFlexibleSize(duration, fromValue, new Vector2(target.flexibleWidth, target.flexibleHeight));
        }

public static EgoTweener TweenMinSizeFrom(this LayoutElement target, float duration,Vector2 fromValue)
        {
            return target.TweenMinSize(duration, fromValue, new Vector2(target.minWidth, target.minHeight));
        }

public static EgoTweener TweenPreferredSizeFrom(this LayoutElement target, float duration,Vector2 fromValue)
        {
            return target.TweenPreferredSize(duration, fromValue, new Vector2(target.preferredWidth, target.preferredHeight));
        }

/// <summary>
/// Outline colour and fade read effectColor and its alpha.
/// </summary>
public static EgoTweener TweenColorFrom(this Outline target, float duration,Color fromValue)
        {
            return target.TweenColor(duration, fromValue, target.effectColor);
        }

public static EgoTweener TweenFadeFrom(this Outline target, float duration,float fromValue)
        {
            return target.TweenFade(duration, fromValue, target.effectColor.a);
        }

/// <summary>
/// effectDistance is the outline offset, read as a Vector2.
/// </summary>
public static EgoTweener TweenEffectDistanceFrom(this Outline target, float duration,Vector2 fromValue)
        {
            return target.TweenEffectDistance(duration, fromValue, target.effectDistance);
        }

/// <summary>
/// anchoredPosition is the 2D pivot offset from the anchors; the 3D forms further down also carry
/// z.
/// </summary>
public static EgoTweener TweenAnchorPosFrom(this RectTransform target, float duration,Vector2 fromValue)
        {
            return target.TweenAnchorPos(duration, fromValue, target.anchoredPosition);
        }

public static EgoTweener TweenAnchorPosXFrom(this RectTransform target, float duration,float fromValue)
        {
            return target.TweenAnchorPosX(duration, fromValue, target.anchoredPosition.x);
        }

public static EgoTweener TweenAnchorPosYFrom(this RectTransform target, float duration,float fromValue)
        {
            return target.TweenAnchorPosY(duration, fromValue, target.anchoredPosition.y);
        }

public static EgoTweener TweenAnchorPos3DFrom(this RectTransform target, float duration,Vector3 fromValue)
        {
            return target.TweenAnchorPos3D(duration, fromValue, target.anchoredPosition3D);
        }

public static EgoTweener TweenAnchorPos3DXFrom(this RectTransform target, float duration,float fromValue)
        {
            return target.TweenAnchorPos3DX(duration, fromValue, target.anchoredPosition3D.x);
        }

public static EgoTweener TweenAnchorPos3DYFrom(this RectTransform target, float duration,float fromValue)
        {
            return target.TweenAnchorPos3DY(duration, fromValue, target.anchoredPosition3D.y);
        }

public static EgoTweener TweenAnchorPos3DZFrom(this RectTransform target, float duration,float fromValue)
        {
            return target.TweenAnchorPos3DZ(duration, fromValue, target.anchoredPosition3D.z);
        }

/// <summary>
/// Anchor max and min are normalized positions within the parent rectangle, read as they stand.
/// </summary>
public static EgoTweener TweenAnchorMaxFrom(this RectTransform target, float duration,Vector2 fromValue)
        {
            return target.TweenAnchorMax(duration, fromValue, target.anchorMax);
        }

public static EgoTweener TweenAnchorMinFrom(this RectTransform target, float duration,Vector2 fromValue)
        {
            return target.TweenAnchorMin(duration, fromValue, target.anchorMin);
        }

/// <summary>
/// sizeDelta is the size relative to the anchor spread, so with stretched anchors it is not the
/// displayed size.
/// </summary>
public static EgoTweener TweenSizeDeltaFrom(this RectTransform target, float duration,Vector2 fromValue)
        {
            return target.TweenSizeDelta(duration, fromValue, target.sizeDelta);
        }

/// <summary>
/// Packs horizontalNormalizedPosition and verticalNormalizedPosition into one Vector2 end value;
/// each usually spans 0..1.
/// </summary>
public static EgoTweener TweenNormalizedPosFrom(this ScrollRect target, float duration,Vector2 fromValue)
        {
            return target.TweenNormalizedPos(duration, fromValue, new Vector2(target.horizontalNormalizedPosition, target.verticalNormalizedPosition));
        }

public static EgoTweener TweenHorizontalNormalizedPosFrom(this ScrollRect target, float duration,float fromValue)
        {
            return target.TweenHorizontalNormalizedPos(duration, fromValue, target.horizontalNormalizedPosition);
        }

public static EgoTweener TweenVerticalNormalizedPosFrom(this ScrollRect target, float duration,float fromValue)
        {
            return target.TweenVerticalNormalizedPos(duration, fromValue, target.verticalNormalizedPosition);
        }

/// <summary>
/// Scrollbar value is the handle position and size is the handle length, both read as they stand.
/// </summary>
public static EgoTweener TweenValueFrom(this Scrollbar target, float duration,float fromValue)
        {
            return target.TweenValue(duration, fromValue, target.value);
        }

public static EgoTweener TweenSizeFrom(this Scrollbar target, float duration,float fromValue)
        {
            return target.TweenSize(duration, fromValue, target.size);
        }

/// <summary>
/// Slider value is read as is, so it lies in the slider's own min..max range rather than 0..1.
/// </summary>
public static EgoTweener TweenValueFrom(this Slider target, float duration,float fromValue)
        {
            return target.TweenValue(duration, fromValue, target.value);
        }

/// <summary>
/// Reads value from the progress bar as the end value, like the Slider form.
/// </summary>
public static EgoTweener TweenValueFrom(this EgoUIProgressBar target, float duration,float fromValue)
        {
            return target.TweenValue(duration, fromValue, target.value);
        }
}
