namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 防沉迷存档入口，未设置自定义存档时使用 PlayerPrefs
    /// </summary>
    public class AntiSaveSystem
    {
        private static AntiBaseSaveFile _saveFile;

        private static AntiBaseSaveFile SaveFile
        {
            get
            {
                if (_saveFile == null)
                    _saveFile = new AntiSaveFileForPlayerPrefs();
                return _saveFile;
            }
        }

        public static void SetCustomSaveFile(AntiBaseSaveFile saveFile)
        {
            _saveFile = saveFile;
        }

        public static void SetString(string key, string value)
        {
            SaveFile.SetString(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return SaveFile.GetString(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            SaveFile.SetInt(key, value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return SaveFile.GetInt(key, defaultValue);
        }

        public static void Save()
        {
            SaveFile.Save();
        }
    }
}
