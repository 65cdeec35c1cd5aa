/*
 * Extension methods on Vector3 that rotate a vector about an axis and classify a point by quadrant
 * around a 2D reference point.
 */
using UnityEngine;

/// <summary>
/// Vector3的功能拓展
/// </summary>
namespace UnityEngine
{
    public static class Vector3Ex
    {
        public static Vector3 GetRotate(this Vector3 value, Vector3 axis, float angle)
        {
            // The angle is negated, so the rotation runs opposite to Quaternion.AngleAxis with the
            // same arguments.
            return Quaternion.AngleAxis(-angle, axis) * value;
        }

        /// <summary>
        /// 获取当前距离相对于特定点位的象限：右上角是1，左上是2，左下是3，右下是4
        /// </summary>
        public static int GetRelativeQuadrant(this Vector3 value, Vector2 RelativePoint)
        {
            // Only x and y are compared. Points on a boundary count as right or upper, so a point
            // equal to RelativePoint returns 1.
            if (value.x >= RelativePoint.x)
            {
                if (value.y >= RelativePoint.y)
                {
                    return 1;
                }
                return 4;
            }
            else
            {
                if (value.y >= RelativePoint.y)
                {
                    return 2;
                }
                return 3;
            }
        }
    }
}
