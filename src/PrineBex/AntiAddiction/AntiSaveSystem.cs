namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 防沉迷存档入口：键加上 AntiAddiction_ 前缀后交给存档文件，未设置自定义存档时使用 PlayerPrefs
    /// </summary>
    public static class AntiSaveSystem
    {
        private static AntiBaseSaveFile _saveFile = new AntiBaseSaveFile();

        /// <summary>
        /// 传 null 时换回默认的 PlayerPrefs 存档
        /// </summary>
        public static void SetCustomSaveFile(AntiBaseSaveFile saveFile)
        {
            // Switching files moves no data, so values in the previous store are not seen by the
            // new one.
            _saveFile = saveFile ?? new AntiBaseSaveFile();
        }

        public static void SetString(string key, string value)
        {
            _saveFile.SetString(ExchangeKey(key), value);
        }

        public static string GetString(string key)
        {
            return _saveFile.GetString(ExchangeKey(key));
        }

        public static void SetInt(string key, int value)
        {
            _saveFile.SetInt(ExchangeKey(key), value);
        }

        public static int GetInt(string key)
        {
            return _saveFile.GetInt(ExchangeKey(key));
        }

        public static void Save()
        {
            _saveFile.Save();
        }

        private static string ExchangeKey(string key)
        {
            // For example, "BirthDay" is stored as "AntiAddiction_BirthDay", which keeps these
            // keys apart from other PlayerPrefs keys.
            return "AntiAddiction_" + key;
        }
    }
}
