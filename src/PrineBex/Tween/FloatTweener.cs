using UnityEngine;

namespace PrineBex.Tween
{
    public class FloatTweener : EgoTweener<float>
    {
        protected override float Evaluate(float factor)
        {
            // The lerp is unclamped, so an eased factor past 0~1 overshoots.
            return Mathf.LerpUnclamped(startValue, endValue, factor);
        }
    }
}
