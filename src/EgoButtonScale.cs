using UnityEngine;

/// <summary>
/// 按钮缩放：hover 时放大，按下时缩小
/// </summary>
public class EgoButtonScale : MonoBehaviour
{
    public float hoverScale = 1.1f;
    public float pressScale = 0.9f;

    private bool _isHover;
    private bool _isPress;

    /// <summary>
    /// Hover and press are kept apart, so releasing a press while still hovered returns to
    /// hoverScale.
    /// </summary>
    public void SetHover(bool hover)
    {
        _isHover = hover;
        UpdateScale();
    }

    public void SetPress(bool press)
    {
        _isPress = press;
        UpdateScale();
    }

    void UpdateScale()
    {
        // 按下优先于 hover
        float scale = _isPress ? pressScale : _isHover ? hoverScale : 1f;
        // Sets all three axes, overwriting any scale set elsewhere.
        transform.localScale = Vector3.one * scale;
    }
}
