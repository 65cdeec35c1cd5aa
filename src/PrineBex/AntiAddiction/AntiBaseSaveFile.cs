using UnityEngine;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 防沉迷存档文件，默认存到 PlayerPrefs；项目可继承它换成自己的存储(AntiAddictionSystem.SetCustomSaveFile)
    /// </summary>
    public class AntiBaseSaveFile
    {
        /// <summary>
        /// Keys arrive here already prefixed by AntiSaveSystem.
        /// </summary>
        public virtual void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        /// <summary>
        /// Overrides must return "" and 0 for missing keys, as PlayerPrefs does, because AntiSaveDB
        /// reads those as not set.
        /// </summary>
        public virtual string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public virtual void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public virtual int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        /// <summary>
        /// Setters may keep values in memory; Save is what writes them out.
        /// </summary>
        public virtual void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
