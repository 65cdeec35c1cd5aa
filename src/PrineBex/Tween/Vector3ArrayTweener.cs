using UnityEngine;

namespace PrineBex.Tween
{
    /// <summary>
    /// 路径点补间（震动、冲击）：依次经过各点，每段时长相等
    /// </summary>
    public class Vector3ArrayTweener : EgoTweener<Vector3>
    {
        public Vector3ArrayOptions plugOptions;
        internal Vector3[] points;

        protected override Vector3 Evaluate(float factor)
        {
            // The factor is clamped so an eased overshoot stays on the path. With 5 points, factor
            // 0.6 gives position 2.4, which is 40% of the way from points[2] to points[3].
            float position = Mathf.Clamp01(factor) * (points.Length - 1);
            int i = (int)position;
            // At factor 1, i is the last index, so that point is returned with no i + 1 read.
            Vector3 value = i < points.Length - 1 ? Vector3.LerpUnclamped(points[i], points[i + 1], position - i) : points[i];
            if (plugOptions.snapping)
            {
                value = new Vector3(Mathf.Round(value.x), Mathf.Round(value.y), Mathf.Round(value.z));
            }
            return value;
        }
    }
}
