/*
 * Lets callers start a tween from one parameter object instead of a positional argument list. Each
 * public extension method reads duration, fromValue and toValue from the param and hands them to
 * the matching positional tween call on the same target. It then passes the returned EgoTweener to
 * SetBaseParam, which copies the shared timing and easing settings onto it, and returns that
 * tweener for chaining or sequencing. Camera, AudioSource, Light, TrailRenderer and Transform
 * targets use extension-call syntax, while SpriteRenderer and UI targets call EgoTweenModuleSprite
 * or EgoTweenModuleUI by class name. Because SetBaseParam runs after the tweener exists, its
 * values replace whatever the positional call set for those same fields.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own; every method works only on the target and param it receives, so the
/// shortcuts can be called in any order and from any number of places.
/// </summary>
public static class TweenParamShortCutExtensions
{
    /// <summary>
    /// Copies seven settings from the param onto the tweener by plain assignment, overwriting what
    /// was there. This is the only place the base settings reach a tweener, so a field added to
    /// BaseTweenerParam has no effect on any shortcut until it is also copied here.
    /// </summary>
    private static void SetBaseParam(EgoTweener tweener, BaseTweenerParam tweenerParam)
    {
        tweener.easeMethod = tweenerParam.easeMethod;
        tweener.style = tweenerParam.style;
        tweener.animationCurve = tweenerParam.animationCurve;
        tweener.ignoreTimeScale = tweenerParam.ignoreTimeScale;
        tweener.useFixedTime = tweenerParam.useFixedTime;
        // Delay is replaced, not added to. Because each shortcut returns only after this
        // assignment, a later TweenSequence.Insert adds its position on top of it: a delay of 0.5
        // inserted at 2 ends up as 2.5.
        tweener.delay = tweenerParam.delay;
        // Duration was already passed to the positional call and is set again here, so the param
        // value is the one kept. TweenSequence.Append reads duration plus delay to place the next
        // tween: appending at 0 with duration 1 and delay 0.5 puts the following tween at 1.5.
        tweener.duration = tweenerParam.duration;
    }

    /// <summary>
    /// Every public method below repeats this shape: build through the positional overload, apply
    /// the base settings, return the same tweener.
    /// </summary>
    public static EgoTweener TweenAspect(this Camera target, FloatTweenParam param)
    {
        // A null param throws on this first field read, before any tweener is created; the
        // positional call alone decides which Camera property is animated.
        EgoTweener tweener = target.TweenAspect(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        // Returned already configured, so it can be passed straight to TweenSequence.Append or
        // Insert, where the delay it carries is then offset.
        return tweener;
    }

    /// <summary>
    /// Shares its name with the Light, SpriteRenderer, Graphic and Outline overloads; C# picks
    /// among them by the static type of target.
    /// </summary>
    public static EgoTweener TweenColor(this Camera target, ColorTweenParam param)
    {
        EgoTweener tweener = target.TweenColor(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenFarClipPlane(this Camera target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenFarClipPlane(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenNearClipPlane(this Camera target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenNearClipPlane(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenFieldOfView(this Camera target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenFieldOfView(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenOrthoSize(this Camera target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenOrthoSize(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// PixelRect and Rect both take a RectTweenParam, so from and to are whole Rect values rather
    /// than single components.
    /// </summary>
    public static EgoTweener TweenPixelRect(this Camera target, RectTweenParam param)
    {
        EgoTweener tweener = target.TweenPixelRect(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenRect(this Camera target, RectTweenParam param)
    {
        EgoTweener tweener = target.TweenRect(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// AudioSource shortcuts forward only the three param values, with no extra fixed arguments.
    /// </summary>
    public static EgoTweener TweenVolume(this AudioSource target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenVolume(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenPitch(this AudioSource target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenPitch(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Light overload of TweenColor; it differs from the Camera one only in the target type used to
    /// resolve the positional call.
    /// </summary>
    public static EgoTweener TweenColor(this Light target, ColorTweenParam param)
    {
        EgoTweener tweener = target.TweenColor(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenIntensity(this Light target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenIntensity(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenShadowStrength(this Light target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenShadowStrength(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// TrailRenderer shortcuts take a FloatTweenParam, so from and to are single floats.
    /// </summary>
    public static EgoTweener TweenResize(this TrailRenderer target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenResize(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenTime(this TrailRenderer target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenTime(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenMove(this Transform target, Vector3TweenParam param)
    {
        // The trailing false is a fixed argument to the positional TweenMove. The param has no
        // field for it, so a caller needing the other value must use the positional overload
        // directly. Every move and anchor-position shortcut below does the same.
        EgoTweener tweener = target.TweenMove(param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Single-axis move shortcuts take a FloatTweenParam, so only that one component's from and to
    /// values are supplied.
    /// </summary>
    public static EgoTweener TweenMoveX(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenMoveX(param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenMoveY(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenMoveY(param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenMoveZ(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenMoveZ(param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Local-move variants mirror the world-move ones, including the fixed false argument.
    /// </summary>
    public static EgoTweener TweenLocalMove(this Transform target, Vector3TweenParam param)
    {
        EgoTweener tweener = target.TweenLocalMove(param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenLocalMoveX(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenLocalMoveX(param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenLocalMoveY(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenLocalMoveY(param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenLocalMoveZ(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenLocalMoveZ(param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Unlike the move shortcuts, the rotate calls take no extra flag, so only duration, fromValue
    /// and toValue are forwarded.
    /// </summary>
    public static EgoTweener TweenRotate(this Transform target, Vector3TweenParam param)
    {
        EgoTweener tweener = target.TweenRotate(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenRotateX(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenRotateX(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenRotateY(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenRotateY(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenRotateZ(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenRotateZ(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Local-rotate variants follow the same three-argument pattern as the world-rotate ones.
    /// </summary>
    public static EgoTweener TweenLocalRotate(this Transform target, Vector3TweenParam param)
    {
        EgoTweener tweener = target.TweenLocalRotate(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenLocalRotateX(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenLocalRotateX(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenLocalRotateY(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenLocalRotateY(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenLocalRotateZ(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenLocalRotateZ(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Vector3TweenParam overload: scales all three axes using separate from and to vectors.
    /// </summary>
    public static EgoTweener TweenScale(this Transform target, Vector3TweenParam param)
    {
        EgoTweener tweener = target.TweenScale(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Second TweenScale overload, chosen when the param is a FloatTweenParam; it forwards one
    /// float pair to the positional TweenScale instead of a vector pair.
    /// </summary>
    public static EgoTweener TweenScale(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenScale(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Per-axis scale shortcuts forward a single float pair for the named axis.
    /// </summary>
    public static EgoTweener TweenScaleX(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenScaleX(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenScaleY(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenScaleY(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenScaleZ(this Transform target, FloatTweenParam param)
    {
        EgoTweener tweener = target.TweenScaleZ(param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenShakePosition(this Transform target, Vector3TweenParam param)
    {
        // The values 10, 90f, false and true are fixed for every shake-position tween made through
        // this shortcut; Vector3TweenParam has no fields for them.
        EgoTweener tweener = target.TweenShakePosition(param.duration, param.fromValue, param.toValue, 10, 90f, false, true);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenShakeRotation(this Transform target, Vector3TweenParam param)
    {
        // Shake rotation passes one fewer boolean than shake position and shake scale, matching a
        // different positional signature.
        EgoTweener tweener = target.TweenShakeRotation(param.duration, param.fromValue, param.toValue, 10, 90f, true);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenShakeScale(this Transform target, Vector3TweenParam param)
    {
        // Uses the same fixed trailing values as shake position.
        EgoTweener tweener = target.TweenShakeScale(param.duration, param.fromValue, param.toValue, 10, 90f, false, true);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenPunchPosition(this Transform target, Vector3TweenParam param)
    {
        // Punch position fixes 10, 1f and false; as with shake, these cannot be changed through
        // the param.
        EgoTweener tweener = target.TweenPunchPosition(param.duration, param.fromValue, param.toValue, 10, 1f, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenPunchScale(this Transform target, Vector3TweenParam param)
    {
        // Punch scale and punch rotation pass only 10 and 1f after the three param values.
        EgoTweener tweener = target.TweenPunchScale(param.duration, param.fromValue, param.toValue, 10, 1f);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenPunchRotation(this Transform target, Vector3TweenParam param)
    {
        EgoTweener tweener = target.TweenPunchRotation(param.duration, param.fromValue, param.toValue, 10, 1f);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenColor(this SpriteRenderer target, ColorTweenParam param)
    {
        // Calls EgoTweenModuleSprite.TweenColor as a plain static method, passing target as the
        // first argument instead of using extension syntax.
        EgoTweener tweener = EgoTweenModuleSprite.TweenColor(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Fade takes a FloatTweenParam, so only a single float is animated rather than a full Color.
    /// </summary>
    public static EgoTweener TweenFade(this SpriteRenderer target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleSprite.TweenFade(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// CanvasGroup, Graphic and Outline each have their own TweenFade shortcut; all route to
    /// EgoTweenModuleUI.TweenFade, and the target type picks the overload.
    /// </summary>
    public static EgoTweener TweenFade(this CanvasGroup target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenFade(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Graphic overload of TweenColor, routed through EgoTweenModuleUI rather than extension
    /// syntax.
    /// </summary>
    public static EgoTweener TweenColor(this Graphic target, ColorTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenColor(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenFade(this Graphic target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenFade(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Image fill amount is forwarded as a single float pair, with no extra fixed arguments.
    /// </summary>
    public static EgoTweener TweenFillAmount(this Image target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenFillAmount(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Animates the whole uvRect with a RectTweenParam. The X, Y, W and H shortcuts that follow
    /// each take a FloatTweenParam for one component.
    /// </summary>
    public static EgoTweener TweenUVRect(this RawImage target, RectTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenUVRect(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenUVRectX(this RawImage target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenUVRectX(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenUVRectY(this RawImage target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenUVRectY(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenUVRectW(this RawImage target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenUVRectW(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenUVRectH(this RawImage target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenUVRectH(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Outline gets its own color and fade shortcuts separate from Graphic; both route to
    /// EgoTweenModuleUI.
    /// </summary>
    public static EgoTweener TweenColor(this Outline target, ColorTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenColor(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenFade(this Outline target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenFade(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenAnchorPosX(this RectTransform target, FloatTweenParam param)
    {
        // The trailing false is fixed here as in the Transform move shortcuts; the 2D anchor
        // shortcuts take a FloatTweenParam per axis.
        EgoTweener tweener = EgoTweenModuleUI.TweenAnchorPosX(target, param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenAnchorPosY(this RectTransform target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenAnchorPosY(target, param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// The 3D anchor shortcut takes a Vector3TweenParam, and its per-axis variants each take a
    /// FloatTweenParam, all with the same fixed false.
    /// </summary>
    public static EgoTweener TweenAnchorPos3D(this RectTransform target, Vector3TweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenAnchorPos3D(target, param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenAnchorPos3DX(this RectTransform target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenAnchorPos3DX(target, param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenAnchorPos3DY(this RectTransform target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenAnchorPos3DY(target, param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenAnchorPos3DZ(this RectTransform target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenAnchorPos3DZ(target, param.duration, param.fromValue, param.toValue, false);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// ScrollRect horizontal and vertical shortcuts forward a float pair each, with no extra
    /// arguments.
    /// </summary>
    public static EgoTweener TweenHorizontalNormalizedPos(this ScrollRect target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenHorizontalNormalizedPos(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenVerticalNormalizedPos(this ScrollRect target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenVerticalNormalizedPos(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Scrollbar value and size are separate shortcuts with separate positional calls, each given
    /// its own float pair.
    /// </summary>
    public static EgoTweener TweenValue(this Scrollbar target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenValue(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    public static EgoTweener TweenSize(this Scrollbar target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenSize(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Slider TweenValue resolves to a different EgoTweenModuleUI.TweenValue overload than the
    /// Scrollbar one, chosen by target type.
    /// </summary>
    public static EgoTweener TweenValue(this Slider target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenValue(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }

    /// <summary>
    /// Like every shortcut here, it does no checking of the param beyond reading its fields, so
    /// invalid from or to values pass straight through to EgoTweenModuleUI.TweenValue.
    /// </summary>
    public static EgoTweener TweenValue(this EgoUIProgressBar target, FloatTweenParam param)
    {
        EgoTweener tweener = EgoTweenModuleUI.TweenValue(target, param.duration, param.fromValue, param.toValue);
        SetBaseParam(tweener, param);
        return tweener;
    }
}
