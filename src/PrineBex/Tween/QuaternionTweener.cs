using UnityEngine;

namespace PrineBex.Tween
{
    public class QuaternionTweener : EgoTweener<Quaternion>
    {
        protected override Quaternion Evaluate(float factor)
        {
            // Constant angular speed. A factor beyond 1 keeps rotating past endValue.
            return Quaternion.SlerpUnclamped(startValue, endValue, factor);
        }
    }
}
