/*
 * Prompt kinds with implicit values starting at 0. The limitPay entries run Once, Day, Week,
 * Month, Year, Permanent, which differs from PayLimitType's order, so casting between the two by
 * number does not line up.
 */
using System;
using UnityEngine;

namespace PrineBex.Scripts.Enum
{
    /// <summary>
    /// 提示框类型
    /// </summary>
    public enum WarningType
    {
        warning,
        timeEnd,
        limitTime,
        underAgeWarning,
        limitPayOnce,
        limitPayDay,
        limitPayWeek,
        limitPayMonth,
        limitPayYear,
        limitPayPermanent,
        noData,
        failAnitSettingData,
        failHolidayData,
    }
}
