/*
 * Tween target kinds with implicit values from 0, e.g. position is 13 and vector3Tween is the last
 * entry. Adding an entry in the middle shifts every value after it, so an integer stored elsewhere
 * would then refer to a different kind.
 */
using UnityEngine;
namespace PrineBex.Tween
{
    public enum TweenClassType
    {
        none,
        /// <summary>
        /// The six customValue entries take the values 1 through 6.
        /// </summary>
        customValue,
        customValue1,
        customValue2,
        customValue3,
        customValue4,
        customValue5,
        color,
        alpha,
        scale,
        scaleX,
        scaleY,
        scaleZ,
        position,
        positionX,
        positionY,
        positionZ,
        localPosition,
        localPositionX,
        localPositionY,
        localPositionZ,
        rotation,
        rotationX,
        rotationY,
        rotationZ,
        /// <summary>
        /// This block covers camera, light and time properties up to the localRotation entries.
        /// </summary>
        cameraAspect,
        cameraColor,
        farClipPlane,
        fieldOfView,
        nearClipPlane,
        orthoSize,
        pixelRect,
        cameraRect,
        intensity,
        shadowStrength,
        resize,
        time,
        localRotation,
        localRotationX,
        localRotationY,
        localRotationZ,
        /// <summary>
        /// From fillAmount onward the entries cover UI layout, anchors, pivot, size, scroll and
        /// slider values.
        /// </summary>
        fillAmount,
        flexible,
        minSize,
        preferredSize,
        anchoredPosition,
        anchorPosX,
        anchorPosY,
        anchorPos3D,
        anchorPos3DX,
        anchorPos3DY,
        anchorPos3DZ,
        anchorMax,
        anchorMin,
        pivot,
        pivotX,
        pivotY,
        sizeDelta,
        normalizedPos,
        horizontalNormalizedPos,
        verticalNormalizedPos,
        sliderValue,
        scrollValue,
        /// <summary>
        /// After volume and pitch come the generic value tweens and the uvRect parts.
        /// </summary>
        volume,
        pitch,
        floatTween,
        intTween,
        colorValueTween,
        rectValueTween,
        uvRect,
        uvRectX,
        uvRectY,
        uvRectW,
        uvRectH,
        vector2Tween,
        vector3Tween
    }
}
