using System;

namespace PrineBex.AntiAddiction
{
    public static class AntiUtil
    {
        /// <summary>
        /// 18位身份证号的出生日期(第7-14位)，返回 yyyy-MM-dd
        /// </summary>
        public static string GetBrithdayFromIdCard(string idCard)
        {
            // Needs at least 14 characters or Substring throws. The digits YYYYMMDD at positions
            // 7–14 become YYYY-MM-DD.
            return idCard.Substring(6, 4) + "-" + idCard.Substring(10, 2) + "-" + idCard.Substring(12, 2);
        }

        /// <summary>
        /// 周岁
        /// </summary>
        public static int GetAge(DateTime birthday)
        {
            DateTime now = DateTime.Now;
            int age = now.Year - birthday.Year;
            // Uses local DateTime.Now. A 29 February birthday counts as reached on 1 March in
            // non-leap years.
            if (now.Month < birthday.Month || (now.Month == birthday.Month && now.Day < birthday.Day))
            {
                age--;
            }

            return age;
        }

        /// <summary>
        /// 是否已满指定周岁
        /// </summary>
        public static bool IsBeyondAge(DateTime birthday, int age)
        {
            return GetAge(birthday) >= age;
        }
    }
}
