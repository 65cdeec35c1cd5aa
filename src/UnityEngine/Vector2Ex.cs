/*
 * Extension methods on Vector2 and Vector2 arrays. They give the two perpendicular vectors, random
 * vectors within ±value on each axis, and the lower-left, upper-right and centre corners of the
 * axis-aligned box that bounds a set of points. An empty array yields Vector2.zero. GetRandom and
 * Range give the same result.
 */
using System;
using UnityEngine;

/// <summary>
/// Vector2的功能拓展
/// </summary>
namespace UnityEngine
{
    public static class Vector2Ex
    {
        /// <summary>
        /// 垂直向量 (y , -x)
        /// </summary>
        public static Vector2 Perpendicular1(this Vector2 vector)
        {
            // This turns the vector a quarter turn clockwise. For example, (1, 0) becomes (0, -1).
            return new Vector2(vector.y, -vector.x);
        }

        /// <summary>
        /// 垂直向量 (-y , x)
        /// </summary>
        public static Vector2 Perpendicular2(this Vector2 vector)
        {
            // This turns the vector a quarter turn anticlockwise. For example, (1, 0) becomes (0,
            // 1).
            return new Vector2(-vector.y, vector.x);
        }

        /// <summary>
        /// 获取一个Value范围的随机向量
        /// </summary>
        public static Vector2 GetRandom(this Vector2 value)
        {
            // Each axis is drawn independently from -value to +value. For example, (2, 1) gives x
            // in [-2, 2] and y in [-1, 1].
            return new Vector2(UnityEngine.Random.Range(-value.x, value.x), UnityEngine.Random.Range(-value.y, value.y));
        }

        /// <summary>
        /// 获取左下角点（和原始数据一致）
        /// </summary>
        public static Vector2 GetLeftDownAnchor(this Vector2[] points)
        {
            if (points.Length == 0)
            {
                return Vector2.zero;
            }
            var data1 = points[0];
            // The minimum is taken per axis, so the result need not be one of the points. For
            // example, (1, 5) and (3, 2) give (1, 2).
            foreach (var item in points)
            {
                if (data1.x > item.x)
                {
                    data1.x = item.x;
                }
                if (data1.y > item.y)
                {
                    data1.y = item.y;
                }
            }
            return data1;
        }

        /// <summary>
        /// 获取右上角点
        /// </summary>
        public static Vector2 GetRightUpAnchor(this Vector2[] points)
        {
            if (points.Length == 0)
            {
                return Vector2.zero;
            }
            var data1 = points[0];
            foreach (var item in points)
            {
                if (data1.x < item.x)
                {
                    data1.x = item.x;
                }
                if (data1.y < item.y)
                {
                    data1.y = item.y;
                }
            }
            return data1;
        }

        /// <summary>
        /// 获取中心点
        /// </summary>
        public static Vector2 GetCenterAnchor(this Vector2[] points)
        {
            if (points.Length == 0)
            {
                return Vector2.zero;
            }
            // data2 tracks the per-axis minimum and data1 the per-axis maximum.
            var data1 = points[0];
            var data2 = points[0];
            foreach (var item in points)
            {
                if (data2.x > item.x)
                {
                    data2.x = item.x;
                }
                if (data2.y > item.y)
                {
                    data2.y = item.y;
                }
                if (data1.x < item.x)
                {
                    data1.x = item.x;
                }
                if (data1.y < item.y)
                {
                    data1.y = item.y;
                }
            }

            // The result is the centre of the bounding box, not the mean of the points. For
            // example, (0, 0), (4, 2) and (1, 1) give (2, 1).
            return data2 + (data1 - data2) / 2;
        }

        /// <summary>
        /// 获取一个Value范围的随机向量
        /// </summary>
        public static Vector2 Range(this Vector2 value)
        {
            // This gives the same result as GetRandom.
            return new Vector2(UnityEngine.Random.Range(-value.x, value.x), UnityEngine.Random.Range(-value.y, value.y));
        }
    }
}
