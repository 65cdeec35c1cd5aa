using UnityEngine;

namespace PrineBex.Tween
{
    public class Color2Tweener : EgoTweener<Color2>
    {
        protected override Color2 Evaluate(float factor)
        {
            // The lerp is unclamped, so a factor outside 0~1 overshoots both colors.
            return new Color2(Color.LerpUnclamped(startValue.ca, endValue.ca, factor), Color.LerpUnclamped(startValue.cb, endValue.cb, factor));
        }
    }
}
