public static class IAPProductDefine
{
    /// <summary>
    /// 完整版游戏
    /// </summary>
    public const string FullGame = "FullGame";
}
