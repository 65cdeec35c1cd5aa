using UnityEngine;

/// <summary>
/// 旋转补间（localRotation），from/to 为欧拉角，逐轴插值
/// </summary>
public class TweenRotation : EgoTweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        // Euler angles are lerped per axis, so 0→350 turns 350°, not -10°.
        transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
    }
}
