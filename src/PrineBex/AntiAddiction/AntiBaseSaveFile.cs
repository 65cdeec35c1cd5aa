using UnityEngine;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 防沉迷存档文件，可由项目替换为自己的存储
    /// </summary>
    public abstract class AntiBaseSaveFile
    {
        protected abstract void SetStringImplement(string key, string value);
        protected abstract string GetStringImplement(string key, string defaultValue = "");
        protected abstract void SetIntImplement(string key, int value);
        protected abstract int GetIntImplement(string key, int defaultValue = 0);
        protected abstract void SaveNowImplement();

        public void SetString(string key, string value)
        {
            SetStringImplement(ExchangeKey(key), value);
        }

        public string GetString(string key, string defaultValue = "")
        {
            return GetStringImplement(ExchangeKey(key), defaultValue);
        }

        public void SetInt(string key, int value)
        {
            SetIntImplement(ExchangeKey(key), value);
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            return GetIntImplement(ExchangeKey(key), defaultValue);
        }

        public void Save()
        {
            SaveNowImplement();
        }

        private string ExchangeKey(string key)
        {
            return "AntiAddiction_" + key;
        }
    }

    /// <summary>
    /// 默认存档：PlayerPrefs
    /// </summary>
    public class AntiSaveFileForPlayerPrefs : AntiBaseSaveFile
    {
        protected override void SetStringImplement(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        protected override string GetStringImplement(string key, string defaultValue = "")
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        protected override void SetIntImplement(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        protected override int GetIntImplement(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        protected override void SaveNowImplement()
        {
            PlayerPrefs.Save();
        }
    }
}
