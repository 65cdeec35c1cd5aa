using UnityEngine;

namespace PrineBex.Tween
{
    /// <summary>
    /// 路径点补间（震动、冲击）：依次经过各点，durations 为每段占总时长的比例
    /// </summary>
    public class Vector3ArrayTweener : EgoTweener<Vector3>
    {
        public Vector3ArrayOptions plugOptions;
        internal Vector3[] points;
        internal float[] durations;

        protected override Vector3 Evaluate(float factor)
        {
            factor = Mathf.Clamp01(factor);
            Vector3 value = points[points.Length - 1];
            float segmentStart = 0f;
            for (int i = 0; i < durations.Length; i++)
            {
                if (factor < segmentStart + durations[i])
                {
                    value = Vector3.LerpUnclamped(points[i], points[i + 1], (factor - segmentStart) / durations[i]);
                    break;
                }
                segmentStart += durations[i];
            }
            if (plugOptions.snapping)
            {
                value = new Vector3(Mathf.Round(value.x), Mathf.Round(value.y), Mathf.Round(value.z));
            }
            return value;
        }
    }
}
