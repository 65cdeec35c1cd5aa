using UnityEngine;

/// <summary>
/// 位置补间（localPosition）
/// </summary>
public class TweenPosition : EgoTweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        // Local space, moving in a straight line.
        transform.localPosition = from + (to - from) * factor;
    }
}
