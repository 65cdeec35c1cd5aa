using UnityEngine;

namespace PrineBex.Tween
{
    public class Vector3Tweener : EgoTweener<Vector3>
    {
        public VectorOptions plugOptions;

        protected override Vector3 Evaluate(float factor)
        {
            return Evaluate(startValue, endValue, factor, plugOptions);
        }

        /// <summary>
        /// 按选项插值（Vector2Tweener 也用它，z 为 0）
        /// </summary>
        internal static Vector3 Evaluate(Vector3 startValue, Vector3 endValue, float factor, VectorOptions plugOptions)
        {
            AxisConstraint axis = plugOptions.axisConstraint;
            // Axes left out by the constraint keep their startValue.
            Vector3 value = startValue;
            // None means all axes; otherwise only the flagged axes move.
            if (axis == AxisConstraint.None || (axis & AxisConstraint.X) != 0)
            {
                value.x = Mathf.LerpUnclamped(startValue.x, endValue.x, factor);
            }
            if (axis == AxisConstraint.None || (axis & AxisConstraint.Y) != 0)
            {
                value.y = Mathf.LerpUnclamped(startValue.y, endValue.y, factor);
            }
            if (axis == AxisConstraint.None || (axis & AxisConstraint.Z) != 0)
            {
                value.z = Mathf.LerpUnclamped(startValue.z, endValue.z, factor);
            }
            // Rounding happens after the constraint, so the held start axes are rounded too.
            // Mathf.Round sends .5 to even.
            if (plugOptions.snapping)
            {
                value = new Vector3(Mathf.Round(value.x), Mathf.Round(value.y), Mathf.Round(value.z));
            }
            return value;
        }
    }
}
