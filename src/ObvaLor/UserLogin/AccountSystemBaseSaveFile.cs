/*
 * Stores per-account string, float and int values under prefixed keys through interchangeable
 * backends. The abstract base rewrites each key with ExchangeKey before handing it to the
 * backend's Implement method, so every backend sees the same prefixed keys. One backend keeps
 * values as strings in an in-memory dictionary, and the other writes through Unity's PlayerPrefs.
 * AccountSystemSaveSystem is a static facade that forwards every call to one shared backend. It
 * creates a PlayerPrefs backend with no account on first use unless SetCustomSaveFile has supplied
 * another.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObvaLor.UserLogin
{
    public abstract class AccountSystemBaseSaveFile
    {
        /// <summary>
        /// Account segment inserted into every key; an empty or null account leaves it out.
        /// </summary>
        private string _account;
        public AccountSystemBaseSaveFile(string account="")
        {
            _account = account;
        }
        /// <summary>
        /// Backend hooks receive keys already prefixed by ExchangeKey, so implementations store
        /// them as given.
        /// </summary>
        protected abstract void SetStringImplement(string key, string value);
        protected abstract string GetStringImplement(string key, string defaultValue = "");
        protected abstract void SetFloatImplement(string key, float value);
        protected abstract float GetFloatImplement(string key, float defaultValue = 0);
        protected abstract void SetIntImplement(string key, int value);
        protected abstract int GetIntImplement(string key, int defaultValue = 0);
        protected abstract void SaveNowImplement();

        public void SetString(string key, string value)
        {
            key = ExchangeKey(key);
            SetStringImplement(key, value);
        }
        public string GetString(string key, string defaultValue = "")
        {
            key = ExchangeKey(key);
            return GetStringImplement(key, defaultValue);
        }
        public void SetFloat(string key, float value)
        {
            key = ExchangeKey(key);
            SetFloatImplement(key, value);
        }
        public float GetFloat(string key, float defaultValue = 0)
        {
            key = ExchangeKey(key);
            return GetFloatImplement(key, defaultValue);
        }
        public void SetInt(string key, int value)
        {
            key = ExchangeKey(key);
            SetIntImplement(key, value);
        }
        public int GetInt(string key, int defaultValue = 0)
        {
            key = ExchangeKey(key);
            return GetIntImplement(key, defaultValue);
        }
        public void Save()
        {
            SaveNowImplement();
        }
        /// <summary>
        /// Builds the stored key: account "abc" and key "x" give "AccountSystem_abc_x", and with no
        /// account the same key becomes "AccountSystem_x".
        /// </summary>
        private string ExchangeKey(string key)
        {
            if (!string.IsNullOrEmpty(_account))
                return "AccountSystem_" + _account + "_" + key;
            return "AccountSystem_" + key;
        }
    }

    /// <summary>
    /// Backend that keeps every value as a string in this instance's dictionary. It passes no
    /// account, so keys carry only the "AccountSystem_" prefix, and values exist only as long as
    /// the instance does.
    /// </summary>
    public class AccountSystemDictionarySaveFile:AccountSystemBaseSaveFile
    {
        public AccountSystemDictionarySaveFile():base()
        {

        }
        protected Dictionary<string, string> cacheData = new Dictionary<string, string>();
        /// <summary>
        /// Inserts a new key or overwrites the existing value, so repeated sets keep one entry per
        /// key.
        /// </summary>
        protected  void CacheValue(string key, string value)
        {
            if (!cacheData.ContainsKey(key))
                cacheData.Add(key, value);
            else
                cacheData[key] = value;
        }
        protected  bool HasData(string key)
        {
            return cacheData.ContainsKey(key);
        }
        protected override void SetStringImplement(string key, string value)
        {
            CacheValue(key, value);
        }

        protected override string GetStringImplement(string key, string defaultValue = "")
        {
            if (cacheData.ContainsKey(key))
            {
                return cacheData[key];
            }
            return defaultValue;
        }

        protected override void SetFloatImplement(string key, float value)
        {
            // Floats are stored as their string form and read back by parsing.
            CacheValue(key, value + "");
        }

        protected override float GetFloatImplement(string key, float defaultValue = 0)
        {
            float value = defaultValue;
            // A missing key returns defaultValue, but a stored string that fails to parse returns
            // 0, because TryParse sets its out argument to 0 on failure.
            if (HasData(key))
            {
                float.TryParse(GetStringImplement(key), out value);
            }
            return value;
        }

        protected override void SetIntImplement(string key, int value)
        {
            CacheValue(key, value + "");
        }

        protected override int GetIntImplement(string key, int defaultValue = 0)
        {
            int value = defaultValue;
            // Same rule as floats: a missing key gives defaultValue, and an unparsable string
            // gives 0.
            if (HasData(key))
            {
                int.TryParse(GetStringImplement(key), out value);
            }
            return value;
        }

        /// <summary>
        /// Values live only in memory, so there is nothing to flush.
        /// </summary>
        protected override void SaveNowImplement()
        {
            //doNothing
        }
    }

    /// <summary>
    /// Backend that writes straight to Unity PlayerPrefs using the prefixed keys; Save calls
    /// PlayerPrefs.Save to write pending changes to disk.
    /// </summary>
    public class AccountSystemSaveFileForPlayerPrefs:AccountSystemBaseSaveFile
    {
        public AccountSystemSaveFileForPlayerPrefs(string account = "") : base(account)
        {
        }

        protected override void SetStringImplement(string key,string value)
        {
            PlayerPrefs.SetString(key, value);
        }
        protected override string GetStringImplement(string key,string defaultValue="")
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }
        protected override void SetFloatImplement(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        protected override float GetFloatImplement(string key, float defaultValue = 0)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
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

    public class AccountSystemSaveSystem
    {
        private static AccountSystemBaseSaveFile _saveFile;
        /// <summary>
        /// Lazily creates a PlayerPrefs backend with no account whenever a call runs while no
        /// backend is set.
        /// </summary>
        private static AccountSystemBaseSaveFile SaveFile { 
            get 
            {
                if(_saveFile==null)
                    _saveFile = new AccountSystemSaveFileForPlayerPrefs();
                return _saveFile; 
            } }
        
        /// <summary>
        /// Replaces the shared backend for all later calls. Values written to the previous backend
        /// are not copied over, and passing null makes the next call create a fresh PlayerPrefs
        /// backend.
        /// </summary>
        public static void SetCustomSaveFile(AccountSystemBaseSaveFile saveFile)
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
        public static void SetFloat(string key, float value)
        {
            SaveFile.SetFloat(key, value);
        }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            return SaveFile.GetFloat(key, defaultValue);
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
