using UnityEngine;

namespace PrineBex.Tween
{
    /// <summary>
    /// 三次贝塞尔曲线补间：startValue 经两个控制点到 endValue
    /// </summary>
    public class BezierTweener : EgoTweener<Vector3>
    {
        internal Vector3 control1;
        internal Vector3 control2;

        protected override Vector3 Evaluate(float factor)
        {
            float u = 1f - factor;
            // Cubic Bernstein form. Factor 0 gives startValue and factor 1 gives endValue. The
            // control points pull the curve toward them but are generally not on it.
            return u * u * u * startValue + 3f * u * u * factor * control1 + 3f * u * factor * factor * control2 + factor * factor * factor * endValue;
        }
    }
}
