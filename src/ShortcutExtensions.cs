using UnityEngine;
using UnityEngine.UI;
using PrineBex.Tween;

public static class ShortcutExtensions
{
    //==================================================================================
    //                                    CAMERA
    //==================================================================================
    /// <summary>
    /// Tweens the target Camera's aspect to the given value.
    /// Also stores the Camera as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenAspect(this Camera target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.aspect = value;
        }, TweenClassType.cameraAspect);
    }

    /// <summary>
    /// Tweens the target camera's backgroundColor to the given value.
    /// Also stores the Camera as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenColor(this Camera target, float duration, Color startValue, Color endValue)
    {
        // Uses cameraColor and not the shared color class type used by lights and renderers.
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.backgroundColor = value;
        }, TweenClassType.cameraColor);
    }

    /// <summary>
    /// Tweens the target Camera's farClipPlane to the given value.
    /// Also stores the Camera as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenFarClipPlane(this Camera target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.farClipPlane = value;
        }, TweenClassType.farClipPlane);
    }

    /// <summary>
    /// Tweens the target Camera's nearClipPlane to the given value.
    /// Also stores the Camera as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenNearClipPlane(this Camera target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.nearClipPlane = value;
        }, TweenClassType.nearClipPlane);
    }

    /// <summary>
    /// Tweens the target Camera's fieldOfView to the given value.
    /// Also stores the Camera as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenFieldOfView(this Camera target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.fieldOfView = value;
        }, TweenClassType.fieldOfView);
    }

    /// <summary>
    /// Tweens the target Camera's orthographicSize to the given value.
    /// Also stores the Camera as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenOrthoSize(this Camera target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.orthographicSize = value;
        }, TweenClassType.orthoSize);
    }

    /// <summary>
    /// Tweens the target Camera's pixelRect to the given value.
    /// Also stores the Camera as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenPixelRect(this Camera target, float duration, Rect startValue, Rect endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.pixelRect = value;
        }, TweenClassType.pixelRect);
    }

    /// <summary>
    /// Tweens the target Camera's rect to the given value.
    /// Also stores the Camera as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenRect(this Camera target, float duration, Rect startValue, Rect endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.rect = value;
        }, TweenClassType.cameraRect);
    }
    //==================================================================================
    //                                      AUDIO
    //==================================================================================
    /// <summary>
    /// Tweens the target AudioSource's volume to the given value.
    /// Also stores the AudioSource as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenVolume(this AudioSource target, float duration, float endValue)
    {
        // Reads the current volume at call time and uses it as the start, so later volume changes
        // made before the tween runs are not picked up as the start.
        return TweenVolume(target, duration, target.volume, endValue);
    }

    /// <summary>
    /// Tweens the target AudioSource's volume to the given value.
    /// Also stores the AudioSource as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenVolume(this AudioSource target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.volume = value;
        }, TweenClassType.volume);
    }

    /// <summary>
    /// Tweens the target AudioSource's pitch to the given value.
    /// Also stores the AudioSource as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenPitch(this AudioSource target, float duration, float endValue)
    {
        // Reads the current pitch at call time and uses it as the start value.
        return TweenPitch(target, duration, target.pitch, endValue);
    }

    /// <summary>
    /// Tweens the target AudioSource's pitch to the given value.
    /// Also stores the AudioSource as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenPitch(this AudioSource target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.pitch = value;
        }, TweenClassType.pitch);
    }
    //==================================================================================
    //                                      LIGHT
    //==================================================================================
    /// <summary>
    /// Tweens the target light's color to the given value.
    /// Also stores the light as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenColor(this Light target, float duration, Color startValue, Color endValue)
    {
        // Light, LineRenderer and EgoRendererGroup colour tweens all use the color class type,
        // while the camera background uses cameraColor.
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.color = value;
        }, TweenClassType.color);
    }

    /// <summary>
    /// Tweens the target light's intensity to the given value.
    /// Also stores the light as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenIntensity(this Light target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.intensity = value;
        }, TweenClassType.intensity);
    }

    /// <summary>
    /// Tweens the target light's shadowStrength to the given value.
    /// Also stores the light as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenShadowStrength(this Light target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.shadowStrength = value;
        }, TweenClassType.shadowStrength);
    }
    //==================================================================================
    //                                   LINE RENDERER
    //==================================================================================
    /// <summary>
    /// Tweens the target LineRenderer's start and end colors to the given values.
    /// Also stores the LineRenderer as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenColor(this LineRenderer target, float duration, Color2 startValue, Color2 endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            // Color2 carries both ends in one value: ca drives startColor and cb drives endColor,
            // and both are written on each step.
            target.startColor = value.ca;
            target.endColor = value.cb;
        }, TweenClassType.color);
    }
    //==================================================================================
    //                                   TRAIL RENDERER
    //==================================================================================
    /// <summary>
    /// Tweens the target TrailRenderer's start and end widths to the given values.
    /// Also stores the TrailRenderer as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenResize(this TrailRenderer target, float duration, float toStartWidth, float toEndWidth)
    {
        // Both widths are packed into one Vector2 (x = start width, y = end width) and start from
        // the current widths read at call time. For example widths 1 and 0.5 tweened to 0 and 0
        // run from (1, 0.5) to (0, 0).
        return EgoTweenPro.To(target.gameObject, duration, new Vector2(target.startWidth, target.endWidth), new Vector2(toStartWidth, toEndWidth), (value) =>
        {
            target.startWidth = value.x;
            target.endWidth = value.y;
        }, TweenClassType.resize);
    }

    /// <summary>
    /// Tweens the target TrailRenderer's time to the given value.
    /// Also stores the TrailRenderer as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    public static EgoTweener TweenTime(this TrailRenderer target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.time = value;
        }, TweenClassType.time);
    }
    //==================================================================================
    //                                      TRANSFORM
    //==================================================================================
    /// <summary>
    /// Tweens the target Transform's position to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenMove(this Transform target, float duration, Vector3 startValue, Vector3 endValue, bool snapping = false)
    {
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.position = value;
        }, TweenClassType.position);
        // Snapping is stored on the returned tween's options after it is created, so it applies
        // from the first update that reads them.
        tween.plugOptions.snapping = snapping;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's x position to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenMoveX(this Transform target, float duration, float startValue, float endValue, bool snapping = false)
    {
        // Only the x component carries meaning; y and z are fixed at zero and never read. Only x
        // is written back through SetX, so the other axes of the position stay whatever they
        // currently are.
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), (value) =>
        {
            target.SetX(value.x);
        }, TweenClassType.positionX);
        tween.plugOptions.snapping = snapping;
        // The axis constraint matches the single component being tweened, so the tween's vector
        // options act on x alone and not on the zero-filled y and z.
        tween.plugOptions.axisConstraint = AxisConstraint.X;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's y position to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenMoveY(this Transform target, float duration, float startValue, float endValue, bool snapping = false)
    {
        // Only the y component carries meaning; x and z stay zero and are ignored, and SetY leaves
        // the other two axes of the position untouched.
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, new Vector3(0, startValue, 0), new Vector3(0, endValue, 0), (value) =>
        {
            target.SetY(value.y);
        }, TweenClassType.positionY);
        tween.plugOptions.snapping = snapping;
        tween.plugOptions.axisConstraint = AxisConstraint.Y;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's z position to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenMoveZ(this Transform target, float duration, float startValue, float endValue, bool snapping = false)
    {
        // Only the z component carries meaning; x and y stay zero and are ignored, and SetZ leaves
        // the other two axes of the position untouched.
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, new Vector3(0, 0, startValue), new Vector3(0, 0, endValue), (value) =>
        {
            target.SetZ(value.z);
        }, TweenClassType.positionZ);
        tween.plugOptions.snapping = snapping;
        tween.plugOptions.axisConstraint = AxisConstraint.Z;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's localPosition to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenLocalMove(this Transform target, float duration, Vector3 startValue, Vector3 endValue, bool snapping = false)
    {
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.localPosition = value;
        }, TweenClassType.localPosition);
        tween.plugOptions.snapping = snapping;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's localPosition x to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenLocalMoveX(this Transform target, float duration, float startValue, float endValue, bool snapping = false)
    {
        // Local-space version of the x move: only x is meaningful, and SetLocalX leaves
        // localPosition y and z as they are.
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), (value) =>
        {
            target.SetLocalX(value.x);
        }, TweenClassType.localPositionX);
        tween.plugOptions.snapping = snapping;
        tween.plugOptions.axisConstraint = AxisConstraint.X;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's localPosition y to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenLocalMoveY(this Transform target, float duration, float startValue, float endValue, bool snapping = false)
    {
        // Local-space version of the y move: only y is meaningful, and SetLocalY leaves
        // localPosition x and z as they are.
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, new Vector3(0, startValue, 0), new Vector3(0, endValue, 0), (value) =>
        {
            target.SetLocalY(value.y);
        }, TweenClassType.localPositionY);
        tween.plugOptions.snapping = snapping;
        tween.plugOptions.axisConstraint = AxisConstraint.Y;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's localPosition z to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenLocalMoveZ(this Transform target, float duration, float startValue, float endValue, bool snapping = false)
    {
        // Local-space version of the z move: only z is meaningful, and SetLocalZ leaves
        // localPosition x and y as they are.
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, new Vector3(0, 0, startValue), new Vector3(0, 0, endValue), (value) =>
        {
            target.SetLocalZ(value.z);
        }, TweenClassType.localPositionZ);
        tween.plugOptions.snapping = snapping;
        tween.plugOptions.axisConstraint = AxisConstraint.Z;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's rotation to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenRotate(this Transform target, float duration, Vector3 startValue, Vector3 endValue)
    {
        // The euler inputs are turned into quaternions before tweening, so only the start and end
        // orientations count, not the number of turns. For example (0, 0, 0) to (0, 360, 0) gives
        // two equal quaternions and no visible spin. Use the single-axis float versions when a
        // full turn is wanted.
        return EgoTweenPro.To(target.gameObject, duration, Quaternion.Euler(startValue), Quaternion.Euler(endValue), (value) =>
        {
            target.rotation = value;
        }, TweenClassType.rotation);
    }

    /// <summary>
    /// Tweens the target Transform's rotation x to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenRotateX(this Transform target, float duration, float startValue, float endValue)
    {
        // The angle is tweened as a plain float in degrees, so 0 to 360 gives a full turn, unlike
        // the quaternion-based TweenRotate.
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.SetAngleX(value);
        }, TweenClassType.rotationX);
    }

    /// <summary>
    /// Tweens the target Transform's rotation y to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenRotateY(this Transform target, float duration, float startValue, float endValue)
    {
        // The angle is tweened as a plain float in degrees, so values past 360 keep turning
        // instead of collapsing to the same orientation.
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.SetAngleY(value);
        }, TweenClassType.rotationY);
    }

    /// <summary>
    /// Tweens the target Transform's rotation z to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenRotateZ(this Transform target, float duration, float startValue, float endValue)
    {
        // The angle is tweened as a plain float in degrees, so 0 to 720 gives two full turns
        // around z.
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.SetAngleZ(value);
        }, TweenClassType.rotationZ);
    }

    /// <summary>
    /// Tweens the target Transform's rotation using quaternion values
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenRotateQuaternion(this Transform target, float duration, Quaternion startValue, Quaternion endValue)
    {
        // The quaternions are used as given; this shares the rotation class type with the euler
        // version and TweenLookAt.
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.rotation = value;
        }, TweenClassType.rotation);
    }

    /// <summary>
    /// Tweens the target Transform's localRotation to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenLocalRotate(this Transform target, float duration, Vector3 startValue, Vector3 endValue)
    {
        // Same as TweenRotate but for localRotation: the euler inputs become quaternions first, so
        // whole extra turns between start and end are lost.
        return EgoTweenPro.To(target.gameObject, duration, Quaternion.Euler(startValue), Quaternion.Euler(endValue), (value) =>
        {
            target.localRotation = value;
        }, TweenClassType.localRotation);
    }

    /// <summary>
    /// Tweens the target Transform's localRotation x to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenLocalRotateX(this Transform target, float duration, float startValue, float endValue)
    {
        // The local angle is tweened as a plain float in degrees, so whole turns are kept.
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.SetLocalAngleX(value);
        }, TweenClassType.localRotationX);
    }

    /// <summary>
    /// Tweens the target Transform's localRotation y to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenLocalRotateY(this Transform target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.SetLocalAngleY(value);
        }, TweenClassType.localRotationY);
    }

    /// <summary>
    /// Tweens the target Transform's localRotation z to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenLocalRotateZ(this Transform target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.SetLocalAngleZ(value);
        }, TweenClassType.localRotationZ);
    }

    /// <summary>
    /// Tweens the target Transform's localRotation using quaternion values
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenLocalRotateQuaternion(this Transform target, float duration, Quaternion startValue, Quaternion endValue)
    {
        // The quaternions are used as given; this shares the localRotation class type with the
        // euler local version, the rotation shake and the rotation punch.
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.localRotation = value;
        }, TweenClassType.localRotation);
    }

    /// <summary>
    /// Tweens the target Transform's localScale to the given x, y, z values.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenScale(this Transform target, float duration, Vector3 startValue, Vector3 endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.localScale = value;
        }, TweenClassType.scale);
    }

    /// <summary>
    /// Tweens the target Transform's localScale to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenScale(this Transform target, float duration, float startValue, float endValue)
    {
        // One float is spread to all three axes for a uniform scale, e.g. 1 to 2 tweens (1, 1, 1)
        // to (2, 2, 2). Any earlier non-uniform scale is overwritten on every step.
        return EgoTweenPro.To(target.gameObject, duration, new Vector3(startValue, startValue, startValue), new Vector3(endValue, endValue, endValue), (value) =>
        {
            target.localScale = value;
        }, TweenClassType.scale);
    }

    /// <summary>
    /// Tweens the target Transform's localScale x to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenScaleX(this Transform target, float duration, float startValue, float endValue)
    {
        // Only x carries meaning; SetLocalScaleX leaves the y and z scale unchanged, and the axis
        // constraint below keeps the tween's options on x alone.
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), (value) =>
        {
            target.SetLocalScaleX(value.x);
        }, TweenClassType.scaleX);
        tween.plugOptions.axisConstraint = AxisConstraint.X;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's localScale y to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenScaleY(this Transform target, float duration, float startValue, float endValue)
    {
        // Only y carries meaning; SetLocalScaleY leaves the x and z scale unchanged.
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, new Vector3(0, startValue, 0), new Vector3(0, endValue, 0), (value) =>
        {
            target.SetLocalScaleY(value.y);
        }, TweenClassType.scaleY);
        tween.plugOptions.axisConstraint = AxisConstraint.Y;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's localScale z to the given value.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenScaleZ(this Transform target, float duration, float startValue, float endValue)
    {
        // Only z carries meaning; SetLocalScaleZ leaves the x and y scale unchanged.
        Vector3Tweener tween = EgoTweenPro.To(target.gameObject, duration, new Vector3(0, 0, startValue), new Vector3(0, 0, endValue), (value) =>
        {
            target.SetLocalScaleZ(value.z);
        }, TweenClassType.scaleZ);
        tween.plugOptions.axisConstraint = AxisConstraint.Z;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's rotation towards the given euler angles.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration">The duration of the tween</param>
    /// <param name="towards">The euler angles to rotate towards</param>
    public static EgoTweener TweenLookAt(this Transform target, float duration, Vector3 towards)
    {
        // The start is the rotation read when this is called, and "towards" is a set of euler
        // angles, not a point to face. The tween shares the rotation class type with TweenRotate
        // and TweenRotateQuaternion.
        return EgoTweenPro.To(target.gameObject, duration, target.rotation, Quaternion.Euler(towards), (value) =>
        {
            target.rotation = value;
        }, TweenClassType.rotation);
    }

    /// <summary>
    /// Shakes the target Transform's localPosition.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="strength"></param>
    /// <param name="vibrato"></param>
    /// <param name="randomness"></param>
    /// <param name="snapping"></param>
    /// <param name="fadeOut"></param>
    /// <returns></returns>
    public static EgoTweener TweenShakePosition(this Transform target, float duration, Vector3 startValue, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
    {
        // The shake starts from startValue and not from the current localPosition, so the object
        // is driven from that point for the whole shake. The vibrato and randomness defaults are
        // 10 and 90 unless overridden.
        Vector3ArrayTweener tween = EgoTweenPro.Shake(target.gameObject, duration, startValue, (value) =>
        {
            target.localPosition = value;
        }, TweenClassType.localPosition, strength, vibrato, randomness, fadeOut);
        tween.plugOptions.snapping = snapping;
        return tween;
    }

    /// <summary>
    /// Shakes the target Transform's localRotation.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="strength"></param>
    /// <param name="vibrato"></param>
    /// <param name="randomness"></param>
    /// <param name="fadeOut"></param>
    /// <returns></returns>
    public static EgoTweener TweenShakeRotation(this Transform target, float duration, Vector3 startValue, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
    {
        return EgoTweenPro.Shake(target.gameObject, duration, startValue, (value) =>
        {
            // The shaken value is a euler vector and is turned into a quaternion on every step.
            // This overload has no snapping option, unlike the position and scale shakes.
            target.localRotation = Quaternion.Euler(value);
        }, TweenClassType.localRotation, strength, vibrato, randomness, fadeOut);
    }

    /// <summary>
    /// Shakes the target Transform's localScale.
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="strength"></param>
    /// <param name="vibrato"></param>
    /// <param name="randomness"></param>
    /// <param name="snapping"></param>
    /// <param name="fadeOut"></param>
    /// <returns></returns>
    public static EgoTweener TweenShakeScale(this Transform target, float duration, Vector3 startValue, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
    {
        // The scale shake starts from startValue and not from the current localScale.
        Vector3ArrayTweener tween = EgoTweenPro.Shake(target.gameObject, duration, startValue, (value) =>
        {
            target.localScale = value;
        }, TweenClassType.scale, strength, vibrato, randomness, fadeOut);
        tween.plugOptions.snapping = snapping;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's localPosition by the given values (also known as Punch).
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="punch">The punch strength</param>
    /// <param name="vibrato">Indicates how much will the punch vibrate</param>
    /// <param name="elasticity">Represents how much (0 to 1) the vector will go beyond the starting position when bouncing backwards</param>
    /// <param name="snapping"></param>
    /// <returns></returns>
    public static EgoTweener TweenPunchPosition(this Transform target, float duration, Vector3 startValue, Vector3 punch, int vibrato = 10, float elasticity = 1, bool snapping = false)
    {
        // A negative duration is replaced by 0.1 seconds before the punch is built; zero is passed
        // through unchanged, so only values below zero are clamped.
        if (duration < 0)
        {
            duration = 0.1f;
        }
        // The punch starts from startValue and not from the current localPosition; elasticity
        // defaults to 1.
        Vector3ArrayTweener tween = EgoTweenPro.Punch(target.gameObject, duration, startValue, (value) =>
        {
            target.localPosition = value;
        }, TweenClassType.localPosition, punch, vibrato, elasticity);
        tween.plugOptions.snapping = snapping;
        return tween;
    }

    /// <summary>
    /// Tweens the target Transform's localScale by the given punch values (also known as Punch).
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="punch">The punch strength</param>
    /// <param name="vibrato">Indicates how much will the punch vibrate</param>
    /// <param name="elasticity">Represents how much (0 to 1) the vector will go beyond the starting position when bouncing backwards</param>
    /// <returns></returns>
    public static EgoTweener TweenPunchScale(this Transform target, float duration, Vector3 startValue, Vector3 punch, int vibrato = 10, float elasticity = 1)
    {
        // Same duration rule as the position punch: anything below zero becomes 0.1 seconds, and
        // zero stays zero.
        if (duration < 0)
        {
            duration = 0.1f;
        }
        return EgoTweenPro.Punch(target.gameObject, duration, startValue, (value) =>
        {
            target.localScale = value;
        }, TweenClassType.scale, punch, vibrato, elasticity);
    }

    /// <summary>
    /// Tweens the target Transform's local euler angles by the given values (also known as Punch).
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration"></param>
    /// <param name="startValue"></param>
    /// <param name="punch">The punch strength</param>
    /// <param name="vibrato">Indicates how much will the punch vibrate</param>
    /// <param name="elasticity">Represents how much (0 to 1) the vector will go beyond the starting position when bouncing backwards</param>
    /// <returns></returns>
    public static EgoTweener TweenPunchRotation(this Transform target, float duration, Vector3 startValue, Vector3 punch, int vibrato = 10, float elasticity = 1)
    {
        // Same duration rule as the other punches: below zero becomes 0.1 seconds, and zero is
        // kept.
        if (duration < 0)
        {
            duration = 0.1f;
        }
        return EgoTweenPro.Punch(target.gameObject, duration, startValue, (value) =>
        {
            // The punch works on euler angles and writes localEulerAngles directly, so startValue
            // and punch are both in degrees, e.g. a punch of (0, 0, 30) swings the z angle up to
            // 30 degrees around startValue.
            target.localEulerAngles = value;
        }, TweenClassType.localRotation, punch, vibrato, elasticity);
    }

    /// <summary>
    /// Tweens the target Transform's bezier position along 2 control points
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration">The duration of the tween</param>
    /// <param name="startValue">The value to start from</param>
    /// <param name="middle1">The first control point</param>
    /// <param name="middle2">The second control point</param>
    /// <param name="endValue">The value to end at</param>
    public static EgoTweener TweenBezierPosition(this Transform target, float duration, Vector3 startValue, Vector3 middle1, Vector3 middle2, Vector3 endValue)
    {
        // The curve begins at the given startValue and not at the current position, so the object
        // jumps there on the first step. Both control points shape the path between the two ends.
        return EgoTweenPro.BezierTo(target.gameObject, duration, startValue, middle1, middle2, endValue, (value) =>
        {
            target.position = value;
        }, TweenClassType.position);
    }

    /// <summary>
    /// Tweens the target Transform's bezier localPosition along 2 control points
    /// Also stores the Transform as the tween's target so it can be used for filtered operations
    /// </summary>
    /// <param name="target"></param>
    /// <param name="duration">The duration of the tween</param>
    /// <param name="startValue">The value to start from</param>
    /// <param name="middle1">The first control point</param>
    /// <param name="middle2">The second control point</param>
    /// <param name="endValue">The value to end at</param>
    /// <returns></returns>
    public static EgoTweener TweenBezierLocalPosition(this Transform target, float duration, Vector3 startValue, Vector3 middle1, Vector3 middle2, Vector3 endValue)
    {
        // Local-space bezier: all four points are read as localPosition values relative to the
        // parent.
        return EgoTweenPro.BezierTo(target.gameObject, duration, startValue, middle1, middle2, endValue, (value) =>
        {
            target.localPosition = value;
        }, TweenClassType.localPosition);
    }
    //==================================================================================
    //                                      CUSTOM
    //==================================================================================

    /// <summary>
    /// Tweens the target EgoCanvasGroup's alpha to the given value.
    /// Also stores the group as the tween's target so it can be used for filtered operations
    /// </summary>
    public static EgoTweener TweenFade(this EgoCanvasGroup target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            // Alpha is applied through the group's SetAlpha and not set on any single component.
            target.SetAlpha(value);
        }, TweenClassType.alpha);
    }

    /// <summary>
    /// Fades every member of the renderer group through SetAlpha, from startValue to endValue, and
    /// registers the tween on the group's GameObject under the alpha class type.
    /// </summary>
    public static EgoTweener TweenFade(this EgoRendererGroup target, float duration, float startValue, float endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.SetAlpha(value);
        }, TweenClassType.alpha);
    }

    /// <summary>
    /// Tweens the renderer group's colour through SetColour, sharing the color class type with the
    /// light and line renderer colour tweens.
    /// </summary>
    public static EgoTweener TweenColor(this EgoRendererGroup target, float duration, Color startValue, Color endValue)
    {
        return EgoTweenPro.To(target.gameObject, duration, startValue, endValue, (value) =>
        {
            target.SetColour(value);
        }, TweenClassType.color);
    }

    //==================================================================================
    //                                      BASE TYPES
    //==================================================================================
    /// <summary>
    /// Tweens any numeric value.
    /// The getter/setter for the value must be provided by the setter callback
    /// </summary>
    /// <param name="target"></param>
    /// <param name="gameObject"></param>
    /// <param name="duration"></param>
    /// <param name="toValue"></param>
    /// <param name="setter"></param>
    /// <returns></returns>
    public static EgoTweener TweenTo(this float target, GameObject gameObject, float duration, float toValue, DOSetter<float> setter)
    {
        // The receiver is the start value and is passed by value, so the original variable never
        // changes by itself. The setter must write each step to wherever the value lives, and the
        // tween is attached to the given gameObject for control operations.
        return EgoTweenPro.To(gameObject, duration, target, toValue, setter, TweenClassType.floatTween);
    }

    /// <summary>
    /// Tweens any numeric value.
    /// The getter/setter for the value must be provided by the setter callback
    /// </summary>
    /// <param name="target"></param>
    /// <param name="gameObject"></param>
    /// <param name="duration"></param>
    /// <param name="toValue"></param>
    /// <param name="setter"></param>
    /// <returns></returns>
    public static EgoTweener TweenTo(this int target, GameObject gameObject, float duration, int toValue, DOSetter<int> setter)
    {
        // Integer version of the plain-value tween: the receiver is the start value, and only the
        // setter writes results back.
        return EgoTweenPro.To(gameObject, duration, target, toValue, setter, TweenClassType.intTween);
    }

    /// <summary>
    /// Tweens any Color value.
    /// The getter/setter for the value must be provided by the setter callback
    /// </summary>
    /// <param name="target"></param>
    /// <param name="gameObject"></param>
    /// <param name="duration"></param>
    /// <param name="toValue"></param>
    /// <param name="setter"></param>
    /// <returns></returns>
    public static EgoTweener TweenTo(this Color target, GameObject gameObject, float duration, Color toValue, DOSetter<Color> setter)
    {
        // The receiver Color is the start value and is copied, so the setter must store each step.
        return EgoTweenPro.To(gameObject, duration, target, toValue, setter, TweenClassType.colorValueTween);
    }

    /// <summary>
    /// Tweens any Rect value.
    /// The getter/setter for the value must be provided by the setter callback
    /// </summary>
    /// <param name="target"></param>
    /// <param name="gameObject"></param>
    /// <param name="duration"></param>
    /// <param name="toValue"></param>
    /// <param name="setter"></param>
    /// <returns></returns>
    public static EgoTweener TweenTo(this Rect target, GameObject gameObject, float duration, Rect toValue, DOSetter<Rect> setter)
    {
        // The receiver Rect is the start value and is copied, so the setter must store each step.
        return EgoTweenPro.To(gameObject, duration, target, toValue, setter, TweenClassType.rectValueTween);
    }

    /// <summary>
    /// Tweens any Vector2 value.
    /// The getter/setter for the value must be provided by the setter callback
    /// </summary>
    /// <param name="target"></param>
    /// <param name="gameObject"></param>
    /// <param name="duration"></param>
    /// <param name="toValue"></param>
    /// <param name="setter"></param>
    /// <returns></returns>
    public static EgoTweener TweenTo(this Vector2 target, GameObject gameObject, float duration, Vector2 toValue, DOSetter<Vector2> setter)
    {
        // The receiver Vector2 is the start value and is copied, so the setter must store each
        // step.
        return EgoTweenPro.To(gameObject, duration, target, toValue, setter, TweenClassType.vector2Tween);
    }

    /// <summary>
    /// Tweens any Vector3 value.
    /// The getter/setter for the value must be provided by the setter callback
    /// </summary>
    /// <param name="target"></param>
    /// <param name="gameObject"></param>
    /// <param name="duration"></param>
    /// <param name="toValue"></param>
    /// <param name="setter"></param>
    /// <returns></returns>
    public static EgoTweener TweenTo(this Vector3 target, GameObject gameObject, float duration, Vector3 toValue, DOSetter<Vector3> setter)
    {
        // The receiver Vector3 is the start value and is copied, so the setter must store each
        // step.
        return EgoTweenPro.To(gameObject, duration, target, toValue, setter, TweenClassType.vector3Tween);
    }

    #region 快捷操作

    /// <summary>
    /// Immediately kills all tweens with the given target (works with tweens wheter they're added to the Managers list ot not)
    /// </summary>
    /// <param name="target"> </param>
    public static void TweenKill(this Transform target)
    {
        // Every tween shortcut registers on target.gameObject, so this kills all of them on that
        // object, including camera, audio, light and plain-value tweens that were given the same
        // GameObject.
        EgoTweenPro.Kill(target.gameObject);
    }

    /// <summary>
    /// Immediately stops a all tweens with the given target
    /// </summary>
    /// <param name="target"></param>
    public static void TweenStop(this Transform target)
    {
        // Acts on every tween registered on this Transform's GameObject, whatever component
        // started it.
        EgoTweenPro.Stop(target.gameObject);
    }

    /// <summary>
    /// Immediately stops a all tweens with the given target
    /// </summary>
    /// <param name="target"></param>
    /// <param name="resetToBegining">If TRUE rewinds the tween to its start value</param>
    public static void TweenStop(this Transform target, bool resetToBegining)
    {
        // Acts on every tween on this GameObject; with resetToBegining true each one goes back to
        // its start value.
        EgoTweenPro.Stop(target.gameObject, resetToBegining);
    }

    /// <summary>
    /// Immediately flips a all tweens with the given target
    /// </summary>
    /// <param name="target"></param>
    public static void TweenFlip(this Transform target)
    {
        // Acts on every tween registered on this Transform's GameObject.
        EgoTweenPro.Flip(target.gameObject);
    }

    /// <summary>
    /// Immediately pause all tweens with the given target
    /// </summary>
    /// <param name="target"></param>
    public static void TweenPause(this Transform target)
    {
        // Acts on every tween registered on this Transform's GameObject, not only transform
        // tweens.
        EgoTweenPro.Pause(target.gameObject);
    }

    /// <summary>
    /// Immediately resume all paused tweens with the given target
    /// </summary>
    /// <param name="target"></param>
    public static void TweenUnPause(this Transform target)
    {
        EgoTweenPro.UnPause(target.gameObject);
    }

    /// <summary>
    /// Immediately pauses/resumes all tweens with the given target based on their current state
    /// </summary>
    /// <param name="target"></param>
    public static void TweenTogglePause(this Transform target)
    {
        EgoTweenPro.TogglePause(target.gameObject);
    }

    /// <summary>
    /// Immediately plays (or resumes) all tweens with the given target
    /// </summary>
    /// <param name="target"></param>
    public static void TweenPlay(this Transform target)
    {
        // Acts on every tween registered on this Transform's GameObject.
        EgoTweenPro.Play(target.gameObject);
    }

    /// <summary>
    /// Immediately rewinds and replays all tweens with the given target
    /// </summary>
    /// <param name="target"></param>
    public static void TweenRestart(this Transform target)
    {
        // Acts on every tween registered on this Transform's GameObject.
        EgoTweenPro.Restart(target.gameObject);
    }

    /// <summary>
    /// Immediately plays/pauses all tweens with the given target based on their current state
    /// </summary>
    /// <param name="target"></param>
    public static void TweenTogglePlay(this Transform target)
    {
        EgoTweenPro.TogglePlay(target.gameObject);
    }

    /// <summary>
    /// Immediately sends all tweens with the given target to the given factor position (0 to 1)
    /// </summary>
    /// <param name="target"></param>
    /// <param name="factor"></param>
    public static void TweenGoto(this Transform target, float factor)
    {
        // The factor is a normalised position from 0 to 1, e.g. 0.5 sends every tween on this
        // GameObject to its halfway point.
        EgoTweenPro.Goto(target.gameObject, factor);
    }
    #endregion
}
