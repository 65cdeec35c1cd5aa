using UnityEngine;

/// <summary>
/// UI 位置补间（RectTransform 的 anchoredPosition）
/// </summary>
public class TweenAnchoredPosition : EgoTweener
{
    public Vector2 from;
    public Vector2 to;

    /// <summary>
    /// The transform must be a RectTransform, or the cast throws InvalidCastException.
    /// </summary>
    protected override void OnUpdate(float factor)
    {
        ((RectTransform)transform).anchoredPosition = from + (to - from) * factor;
    }
}
