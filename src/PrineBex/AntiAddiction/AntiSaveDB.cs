namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 防沉迷数据：实名生日、游玩时长、充值累计
    /// </summary>
    public static class AntiSaveDB
    {
        /// <summary>
        /// 已同意隐私协议
        /// </summary>
        public static bool HasAgreePrivacy
        {
            // Stored as 1 or 0. A missing key reads 0, so these flags default to false.
            get => AntiSaveSystem.GetInt("HasAgreePrivacy") == 1;
            set => AntiSaveSystem.SetInt("HasAgreePrivacy", value ? 1 : 0);
        }

        /// <summary>
        /// 游客
        /// </summary>
        public static bool IsGuest
        {
            get => AntiSaveSystem.GetInt("IsGuest") == 1;
            set => AntiSaveSystem.SetInt("IsGuest", value ? 1 : 0);
        }

        /// <summary>
        /// 实名认证的生日(yyyy-MM-dd)，空为未认证
        /// </summary>
        public static string BirthDay
        {
            get => AntiSaveSystem.GetString("BirthDay");
            set => AntiSaveSystem.SetString("BirthDay", value);
        }

        /// <summary>
        /// 游玩时长所属日期
        /// </summary>
        public static string PlayDay
        {
            get => AntiSaveSystem.GetString("PlayDay");
            set => AntiSaveSystem.SetString("PlayDay", value);
        }

        public static int PlaySeconds
        {
            // Seconds played on PlayDay; guest seconds are kept under a separate key.
            get => AntiSaveSystem.GetInt("PlaySeconds");
            set => AntiSaveSystem.SetInt("PlaySeconds", value);
        }

        public static int GuestPlaySeconds
        {
            get => AntiSaveSystem.GetInt("GuestPlaySeconds");
            set => AntiSaveSystem.SetInt("GuestPlaySeconds", value);
        }

        // 充值累计(分)
        public static int PayAmount_Day
        {
            // Amounts are whole fen in an int. For example, 64800 means 648.00 yuan, and the
            // largest value is 2147483647 fen.
            get => AntiSaveSystem.GetInt("PayAmount_Day");
            set => AntiSaveSystem.SetInt("PayAmount_Day", value);
        }

        public static int PayAmount_Week
        {
            get => AntiSaveSystem.GetInt("PayAmount_Week");
            set => AntiSaveSystem.SetInt("PayAmount_Week", value);
        }

        public static int PayAmount_Month
        {
            get => AntiSaveSystem.GetInt("PayAmount_Month");
            set => AntiSaveSystem.SetInt("PayAmount_Month", value);
        }

        public static int PayAmount_Year
        {
            get => AntiSaveSystem.GetInt("PayAmount_Year");
            set => AntiSaveSystem.SetInt("PayAmount_Year", value);
        }

        public static int PayAmount_Permanent
        {
            get => AntiSaveSystem.GetInt("PayAmount_Permanent");
            set => AntiSaveSystem.SetInt("PayAmount_Permanent", value);
        }

        // 充值累计所属日期
        public static int PayYear
        {
            get => AntiSaveSystem.GetInt("PayYear");
            set => AntiSaveSystem.SetInt("PayYear", value);
        }

        public static int PayMonth
        {
            get => AntiSaveSystem.GetInt("PayMonth");
            set => AntiSaveSystem.SetInt("PayMonth", value);
        }

        public static int PayDay
        {
            get => AntiSaveSystem.GetInt("PayDay");
            set => AntiSaveSystem.SetInt("PayDay", value);
        }

        public static int PayWeek
        {
            get => AntiSaveSystem.GetInt("PayWeek");
            set => AntiSaveSystem.SetInt("PayWeek", value);
        }

        /// <summary>
        /// The setters above pass values to the save file without saving; SaveNow writes them.
        /// </summary>
        public static void SaveNow()
        {
            AntiSaveSystem.Save();
        }

        /// <summary>
        /// 清理游玩时长
        /// </summary>
        public static void CleanPlayInfo()
        {
            // Only play time is reset. The birthday, guest flag, privacy flag and pay totals are
            // kept.
            PlayDay = "";
            PlaySeconds = 0;
            GuestPlaySeconds = 0;
            SaveNow();
        }
    }
}
