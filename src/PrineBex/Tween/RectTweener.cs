using UnityEngine;

namespace PrineBex.Tween
{
    public class RectTweener : EgoTweener<Rect>
    {
        protected override Rect Evaluate(float factor)
        {
            // x, y, width and height each move linearly, so the position and the size change
            // together.
            return new Rect(Mathf.LerpUnclamped(startValue.x, endValue.x, factor),
                Mathf.LerpUnclamped(startValue.y, endValue.y, factor),
                Mathf.LerpUnclamped(startValue.width, endValue.width, factor),
                Mathf.LerpUnclamped(startValue.height, endValue.height, factor));
        }
    }
}
