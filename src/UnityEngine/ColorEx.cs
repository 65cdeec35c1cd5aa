using UnityEngine;

namespace UnityEngine
{
    public static class ColorEx
    {
        /// <summary>
        /// 转为 RRGGBBAA 十六进制字符串（不带#），例如红色得到 "FF0000FF"
        /// </summary>
        public static string ToHex(this Color color)
        {
            // The conversion clamps each channel to 0..1, so HDR colours lose intensity.
            Color32 c = color;
            return $"{c.r:X2}{c.g:X2}{c.b:X2}{c.a:X2}";
        }
    }
}
