using UnityEngine;

/// <summary>
/// 宽度补间（RectTransform 的 sizeDelta.x）
/// </summary>
public class TweenWidth : EgoTweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor)
    {
        RectTransform rectTransform = (RectTransform)transform;
        Vector2 size = rectTransform.sizeDelta;
        // Only x changes. It equals the width only when the anchors do not stretch horizontally.
        size.x = from + (to - from) * factor;
        rectTransform.sizeDelta = size;
    }
}
