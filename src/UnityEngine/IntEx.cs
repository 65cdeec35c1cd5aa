/*
 * Integer helpers that write a number with an explicit sign and count how many bits its value
 * spans.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class IntEx
    {
        /// <summary>
        /// 整形转正负号+数字型
        /// </summary>
        public static string ToZFString(this int value)
        {
            return (value >= 0 ? "+" : "-") + Mathf.Abs(value).ToString();
        }
        /// <summary>
        /// 获得该数所拥有的最高位数
        /// </summary>
        public static int GetBit(this int value)
        {
            // Shifts right until nothing is left: 5 (binary 101) gives 3 and 0 gives 0. A negative
            // value never shifts to zero, so the guard ends the loop and 33 is returned.
            int bit = 0;
            while (value >> bit != 0)
            {
                bit++;
                if (bit > 32) { break; }
            }
            return bit;
        }


    }
}
