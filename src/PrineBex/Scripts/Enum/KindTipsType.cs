namespace PrineBex.Scripts.Enum
{
    /// <summary>
    /// 游戏防沉迷年龄类型
    /// </summary>
    public enum KindTipsType
    {
        /// <summary>
        /// 防沉迷未知
        /// </summary>
        warning,
        /// <summary>
        /// 防沉迷未成年
        /// </summary>
        underAgeWarning,
    }
}
