/*
 * Formats a float count of seconds as clock-style text, adds a sign prefix to numbers, and bends a
 * 0..1 fill amount along an easing curve. Each time method first truncates the float to whole
 * seconds with an int cast. It then splits that value with integer division and modulo by 60 (and
 * 24 for days). Caller-supplied separator strings follow each field. The methods are independent
 * and share no state.
 */
using UnityEngine;

namespace UnityEngine
{
    public static class FloatEx
    {
        public static string GetTimeString(this float display,string h =":",string m = ".", string s = "")
        {
            // The cast truncates toward zero, so 59.9 counts as 59 seconds. Example: 3725 gives
            // "01:02.05" with the defaults. Hours are not wrapped at 24, and "00" pads to at least
            // two digits, so 360000 seconds shows 100 hours.
            int sec = (int)display;
            return $"{(sec / 60 / 60).ToString("00")}{h}{(sec / 60 % 60).ToString("00")}{m}{(sec % 60).ToString("00")}{s}";
        }
        public static float RemappingMin(this float fillAmount)
        {
            // Adds a bump of ((1 - f) * 2)^3 * f / 5, which is zero at 0 and at 1. At 0.5 the bump
            // is 1 * 0.1 = 0.1, so the method returns 0.6.
            float f = Mathf.Pow((1f - fillAmount) * 2f, 3f) * (fillAmount / 5f);
            return fillAmount + f;
        }
        public static string GetTimeStringM(this float display, string m = ".", string s = "")
        {
            int sec = (int)display;
            // Minutes are not wrapped into hours: 3725 seconds gives "62.05".
            return $"{(sec / 60).ToString("00")}{m}{(sec % 60).ToString("00")}{s}";
        }
        public static string GetTimeStringH(this float display, string h = ":", string m = "")
        {
            int sec = (int)display;
            // Seconds are dropped, so 3725 gives "01:02" with the defaults.
            return $"{(sec / 60 / 60).ToString("00")}{h}{(sec / 60 % 60).ToString("00")}{m}";
        }
        public static string GetTimeStringAuto(this float display, string day ="d", string h = ":", string m = "m", string s = "s")
        {
            string daySTr = string.Empty;
            string hStr = string.Empty;
            string mStr = string.Empty;
            string sStr = string.Empty;

            // A unit is written only when it is greater than zero, so 90061 seconds gives
            // "01d01:01m01s" and 3600 gives just "01:". Zero, negative or sub-second input returns
            // an empty string.
            int dayInt = (int)display / 60 / 60 / 24;
            if (dayInt > 0)
            {
                daySTr = $"{dayInt.ToString("00")}{day}";
            }

            int hInt = (int)display / 60 / 60 % 24;
            if (hInt > 0)
            {
                hStr = $"{hInt.ToString("00")}{h}";
            }

            int mInt = (int)display / 60 % 60;
            if (mInt > 0)
            {
                mStr = $"{mInt.ToString("00")}{m}";
            }

            int sInt = (int)display % 60;
            if (sInt > 0)
            {
                sStr = $"{sInt.ToString("00")}{s}";
            }

            return $"{daySTr}{hStr}{mStr}{sStr}";
        }
        public static string GetTimeStringM_R(this float display, string m = ".", string s = "")
        {
            int sec = (int)display;
            // Gives the same text as GetTimeStringM, built with the "{0:00}" composite format
            // instead of interpolation.
            return string.Format("{0:00}{1}{2:00}{3}", sec / 60, m, sec % 60, s);
        }
        public static string GetTimeStringH_R(this float display, string h = ":", string m = "")
        {
            int sec = (int)display;
            return string.Format("{0:00}{1}{2:00}{3}", sec / 60 / 60, h, sec / 60 % 60, m);
        }
        /// <summary>
        /// 浮点型转正负号+数字型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="stringType">0 代表是类型,0.0 代表小数点后位数</param>
        /// <returns></returns>
        public static string ToZFString(this float value,string stringType = "0")
        {
            // Zero counts as positive and gets "+". The sign is taken before rounding, so -0.4
            // with format "0" prints "-0".
            return (value >= 0 ? "+" : "-") + Mathf.Abs(value).ToString(stringType);
        }
        public static string ToZFStringNotChange(this float value)
        {
            return (value >= 0 ? "+" : "-") + Mathf.Abs(value).ToString();
        }

        /// <summary>
        /// 浮点型纯数字型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="stringType">0 代表是类型,0.0 代表小数点后位数</param>
        /// <returns></returns>
        public static string ToIntString(this float value, string stringType = "0")
        {
            return value.ToString(stringType);
        }

    }
}
