using UnityEngine;

namespace PrineBex.Tween
{
    public class Vector2Tweener : EgoTweener<Vector2>
    {
        public VectorOptions plugOptions;

        protected override Vector2 Evaluate(float factor)
        {
            AxisConstraint axis = plugOptions.axisConstraint;
            Vector2 value = startValue;
            if (axis == AxisConstraint.None || (axis & AxisConstraint.X) != 0)
            {
                value.x = Mathf.LerpUnclamped(startValue.x, endValue.x, factor);
            }
            if (axis == AxisConstraint.None || (axis & AxisConstraint.Y) != 0)
            {
                value.y = Mathf.LerpUnclamped(startValue.y, endValue.y, factor);
            }
            if (plugOptions.snapping)
            {
                value = new Vector2(Mathf.Round(value.x), Mathf.Round(value.y));
            }
            return value;
        }
    }
}
