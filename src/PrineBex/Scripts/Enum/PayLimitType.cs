namespace PrineBex.Scripts.Enum
{
    /// <summary>
    /// 游戏消费分类
    /// </summary>
    public enum PayLimitType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 单次
        /// </summary>
        Once,
        /// <summary>
        /// Month, Day, Week and Year are time-windowed spending caps.
        /// </summary>
        Month,
        Day,
        Week,
        Year,
        /// <summary>
        /// 不限
        /// </summary>
        Permanent,
    }
}
