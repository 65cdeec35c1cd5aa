using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// 基于PlayerPrefs的存储，登录前使用（不支持槽）
    /// </summary>
    public class SaveDataForPlayerPres : BaseSaveData
    {
        public SaveDataForPlayerPres(string userId) : base(userId)
        {
        }

        protected override void SetData(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        protected override void SetData(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        protected override void SetData(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        protected override string GetData(string key, string defaultValue = "")
        {
            // The given default is returned when the key is missing.
            return PlayerPrefs.GetString(key, defaultValue);
        }

        protected override float GetData(string key, float defaultValue = 0.0f)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        protected override int GetData(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        protected override bool HasData(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        protected override void DeleteData(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        protected override void DeleteAllData()
        {
            // DeleteAll clears every PlayerPrefs key of the app, including the AntiAddiction_ keys
            // kept by the default AntiSaveSystem store.
            PlayerPrefs.DeleteAll();
        }

        protected override void OnDeleteSaveFileHandle()
        {
            //PlayerPrefs没有存档文件，无操作
        }

        /// <summary>
        /// PlayerPrefs随时可读，直接视为加载成功
        /// </summary>
        protected override void OnLoadDataHandle(string slotName)
        {
            // No data object is passed; values are read straight from PlayerPrefs.
            LoadDataSuccess(null, slotName);
        }

        protected override void OnSaveDataNowHandle(string slotName, SlotSaveParam saveParam)
        {
            // Writes every pending PlayerPrefs change, not only this user's; saveParam is not
            // used.
            PlayerPrefs.Save();
            SaveSuccess(slotName);
        }

        protected override void OnDeleteSlotHandle(string slotName)
        {
            // Slot calls fail with a message, and OnHasSlotHandle always reports no slot.
            DeleteFail("该存档模块不支持槽!", slotName);
        }

        protected override bool OnHasSlotHandle(string slotName)
        {
            return false;
        }

        protected override bool IsSupportSlot()
        {
            return false;
        }
    }
}
