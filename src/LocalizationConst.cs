/// <summary>
/// Localization lookup keys, with a nested group for purchase text. Most values repeat the constant
/// name; the purchase keys add an underscore after "Purchase", e.g. PurchaseEnterGame is
/// "Purchase_EnterGame".
/// </summary>
public static class LocalizationConst
{
    public const string Restart_Game = "Restart_Game";
    public const string Restart_Canvas = "Restart_Canvas";
    public const string IsOpenMiniGameTips = "IsOpenMiniGameTips";
    public const string ConfirmExitGame = "ConfrimExitGame";
    public const string EndOfTrial = "EndOfTrial";

    /// <summary>
    /// Reached as LocalizationConst.Purchase.PurchaseFailed and so on; the nesting only groups the
    /// names and does not change the strings.
    /// </summary>
    public static class Purchase
    {
        public const string PurchaseEnterGame = "Purchase_EnterGame";
        public const string PurchaseDemoStart = "Purchase_DemoStart";
        public const string PurchaseDemoFinish = "Purchase_DemoFinish";
        public const string PurchaseDemoContinue = "Purchase_DemoContinue";
        public const string PurchasePurchaseGame = "Purchase_PurchaseGame";
        public const string PurchaseResumePurchase = "Purchase_ResumePurchase";
        public const string PurchaseFailed = "Purchase_Failed";
    }
}
