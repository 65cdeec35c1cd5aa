using UnityEngine;

namespace PrineBex.Tween
{
    public class ColorTweener : EgoTweener<Color>
    {
        public ColorOptions plugOptions;

        protected override Color Evaluate(float factor)
        {
            // With alphaOnly set, the RGB stays at startValue's throughout and endValue's RGB is
            // ignored.
            if (plugOptions.alphaOnly)
            {
                Color value = startValue;
                value.a = Mathf.LerpUnclamped(startValue.a, endValue.a, factor);
                return value;
            }
            return Color.LerpUnclamped(startValue, endValue, factor);
        }
    }
}
