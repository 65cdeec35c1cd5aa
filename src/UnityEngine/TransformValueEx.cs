using UnityEngine;

/// <summary>
/// Transform单轴赋值拓展：只改一个轴，其余两个轴保持不变
/// </summary>
namespace UnityEngine
{
    /// <summary>
    /// Each setter reads the current vector, replaces one component and assigns the whole vector
    /// back. Transform properties return struct copies, so writing transform.position.x alone does
    /// not compile.
    /// </summary>
    public static class TransformValueEx
    {
        #region 世界坐标

        public static void SetX(this Transform transform, float x)
        {
            transform.position = With(transform.position, 0, x);
        }

        public static void SetY(this Transform transform, float y)
        {
            transform.position = With(transform.position, 1, y);
        }

        public static void SetZ(this Transform transform, float z)
        {
            transform.position = With(transform.position, 2, z);
        }

        #endregion

        #region 本地坐标

        public static void SetLocalX(this Transform transform, float x)
        {
            transform.localPosition = With(transform.localPosition, 0, x);
        }

        public static void SetLocalY(this Transform transform, float y)
        {
            transform.localPosition = With(transform.localPosition, 1, y);
        }

        public static void SetLocalZ(this Transform transform, float z)
        {
            transform.localPosition = With(transform.localPosition, 2, z);
        }

        #endregion

        #region 世界角度

        /// <summary>
        /// 设置世界欧拉角x（度）
        /// </summary>
        public static void SetAngleX(this Transform transform, float angle)
        {
            // eulerAngles is decoded from the stored rotation, so the kept axes are decoded
            // values, not the ones last set. After setting x to 100 from zero, the angles can read
            // back as 80, 180, 180.
            transform.eulerAngles = With(transform.eulerAngles, 0, angle);
        }

        public static void SetAngleY(this Transform transform, float angle)
        {
            transform.eulerAngles = With(transform.eulerAngles, 1, angle);
        }

        public static void SetAngleZ(this Transform transform, float angle)
        {
            transform.eulerAngles = With(transform.eulerAngles, 2, angle);
        }

        #endregion

        #region 本地角度

        /// <summary>
        /// 设置本地欧拉角x（度）
        /// </summary>
        public static void SetLocalAngleX(this Transform transform, float angle)
        {
            // Local angles are decoded the same way, relative to the parent. A negative value such
            // as -30 reads back as 330.
            transform.localEulerAngles = With(transform.localEulerAngles, 0, angle);
        }

        public static void SetLocalAngleY(this Transform transform, float angle)
        {
            transform.localEulerAngles = With(transform.localEulerAngles, 1, angle);
        }

        public static void SetLocalAngleZ(this Transform transform, float angle)
        {
            transform.localEulerAngles = With(transform.localEulerAngles, 2, angle);
        }

        #endregion

        #region 本地缩放

        public static void SetLocalScaleX(this Transform transform, float x)
        {
            transform.localScale = With(transform.localScale, 0, x);
        }

        public static void SetLocalScaleY(this Transform transform, float y)
        {
            transform.localScale = With(transform.localScale, 1, y);
        }

        public static void SetLocalScaleZ(this Transform transform, float z)
        {
            transform.localScale = With(transform.localScale, 2, z);
        }

        #endregion

        /// <summary>
        /// 把第 axis 个分量（0 为 x，1 为 y，2 为 z）换成 value
        /// </summary>
        private static Vector3 With(Vector3 vector, int axis, float value)
        {
            switch (axis)
            {
                case 0: vector.x = value; break;
                case 1: vector.y = value; break;
                // Any axis other than 0 or 1, including out-of-range values, writes z.
                default: vector.z = value; break;
            }
            return vector;
        }
    }
}
