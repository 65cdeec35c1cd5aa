using UnityEngine;

/// <summary>
/// Transform单轴赋值拓展：只改一个轴，其余两个轴保持不变
/// </summary>
namespace UnityEngine
{
    public static class TransformValueEx
    {
        #region 世界坐标

        public static void SetX(this Transform transform, float x)
        {
            Vector3 position = transform.position;
            position.x = x;
            transform.position = position;
        }

        public static void SetY(this Transform transform, float y)
        {
            Vector3 position = transform.position;
            position.y = y;
            transform.position = position;
        }

        public static void SetZ(this Transform transform, float z)
        {
            Vector3 position = transform.position;
            position.z = z;
            transform.position = position;
        }

        #endregion

        #region 本地坐标

        public static void SetLocalX(this Transform transform, float x)
        {
            Vector3 position = transform.localPosition;
            position.x = x;
            transform.localPosition = position;
        }

        public static void SetLocalY(this Transform transform, float y)
        {
            Vector3 position = transform.localPosition;
            position.y = y;
            transform.localPosition = position;
        }

        public static void SetLocalZ(this Transform transform, float z)
        {
            Vector3 position = transform.localPosition;
            position.z = z;
            transform.localPosition = position;
        }

        #endregion

        #region 世界角度

        /// <summary>
        /// 设置世界欧拉角x（度）
        /// </summary>
        public static void SetAngleX(this Transform transform, float angle)
        {
            Vector3 euler = transform.eulerAngles;
            euler.x = angle;
            transform.eulerAngles = euler;
        }

        public static void SetAngleY(this Transform transform, float angle)
        {
            Vector3 euler = transform.eulerAngles;
            euler.y = angle;
            transform.eulerAngles = euler;
        }

        public static void SetAngleZ(this Transform transform, float angle)
        {
            Vector3 euler = transform.eulerAngles;
            euler.z = angle;
            transform.eulerAngles = euler;
        }

        #endregion

        #region 本地角度

        /// <summary>
        /// 设置本地欧拉角x（度）
        /// </summary>
        public static void SetLocalAngleX(this Transform transform, float angle)
        {
            Vector3 euler = transform.localEulerAngles;
            euler.x = angle;
            transform.localEulerAngles = euler;
        }

        public static void SetLocalAngleY(this Transform transform, float angle)
        {
            Vector3 euler = transform.localEulerAngles;
            euler.y = angle;
            transform.localEulerAngles = euler;
        }

        public static void SetLocalAngleZ(this Transform transform, float angle)
        {
            Vector3 euler = transform.localEulerAngles;
            euler.z = angle;
            transform.localEulerAngles = euler;
        }

        #endregion

        #region 本地缩放

        public static void SetLocalScaleX(this Transform transform, float x)
        {
            Vector3 scale = transform.localScale;
            scale.x = x;
            transform.localScale = scale;
        }

        public static void SetLocalScaleY(this Transform transform, float y)
        {
            Vector3 scale = transform.localScale;
            scale.y = y;
            transform.localScale = scale;
        }

        public static void SetLocalScaleZ(this Transform transform, float z)
        {
            Vector3 scale = transform.localScale;
            scale.z = z;
            transform.localScale = scale;
        }

        #endregion
    }
}
