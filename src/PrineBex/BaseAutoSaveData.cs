/*
 * Turns save requests into timed writes: AutoSave only marks the data dirty, and a per-frame
 * callback registered with Visitor.Driver at init writes it once data is prepared, the base is not
 * busy and the save interval has elapsed. Each write that reaches OnSaveDataNowHandle clears the
 * dirty flag and restarts the interval before handing off to the subclass's OnSaveDataHandle.
 * Key-value access here stores nothing, so subclasses persist state through their own save
 * handler.
 */
using UnityEngine;

namespace PrineBex
{
    public abstract class BaseAutoSaveData : BaseSaveData
    {
        private bool isDirty;
        private float nextSaveTime;

        public BaseAutoSaveData(string userId, BaseSaveSetting setting = null) : base(userId, setting) { }

        protected abstract void OnSaveDataHandle(string slotName, SlotSaveParam saveParam);

        protected override void OnInitHandle()
        {
            base.OnInitHandle();

            if (Visitor.Driver != null)
            {
                Visitor.Driver.AddFrameUpdate(UpdateHandle);
            }
        }

        protected override void OnDestroyHandle()
        {
            base.OnDestroyHandle();

            if (Visitor.Driver != null)
            {
                Visitor.Driver.RemoveFrameUpdate(UpdateHandle);
            }
        }

        /// <summary>
        /// Sealed so this path always clears the flag and restarts the timer before the subclass
        /// writes.
        /// </summary>
        protected sealed override void OnSaveDataNowHandle(string slotName, SlotSaveParam saveParam)
        {
            isDirty = false;

            SetNextTime();

            OnSaveDataHandle(slotName, saveParam);
        }

        protected override void OnLoadDataSuccessHandle()
        {
            base.OnLoadDataSuccessHandle();

            isDirty = false;

            // After a successful load the timer restarts and the data is saved once right away.
            SetNextTime();

            SaveDataNow();
        }

        /// <summary>
        /// With saveInterval 30 and Time.time 100, the next timed save is allowed from 130 on.
        /// </summary>
        protected void SetNextTime()
        {
            nextSaveTime = Time.time + Setting.saveInterval;
        }

        public void AutoSave()
        {
            isDirty = true;

            // Outside play mode the save is requested at once instead of waiting for the frame
            // timer.
            if (!Application.isPlaying)
            {
                SaveDataNow();
            }
        }

        private void UpdateHandle()
        {
            // A dirty mark at time 105 with nextSaveTime 130 waits until the first frame at or
            // after 130 where the data is prepared and not busy.
            if (HasDataPrepared && IsDirty && !IsBusy && Time.time >= nextSaveTime)
            {
                SaveDataNow();
            }

            // The subclass hook runs every frame, whether or not a save happened.
            OnUpdateHandle();
        }

        /// <summary>
        /// Also reports dirty when IsSubDataDirty is set, even if AutoSave was never called.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if (isDirty == true)
                {
                    return true;
                }

                if (IsSubDataDirty)
                {
                    return true;
                }

                return false;
            }
        }

        protected override void SetData(string key, string value)
        {

        }

        protected override void SetData(string key, float value)
        {

        }

        protected override void SetData(string key, int value)
        {

        }

        /// <summary>
        /// Returns the caller's default unchanged, as nothing is kept under keys here.
        /// </summary>
        protected override string GetData(string key, string defaultValue = "")
        {
            return defaultValue;
        }

        protected override float GetData(string key, float defaultValue = 0)
        {
            return defaultValue;
        }

        protected override int GetData(string key, int defaultValue = 0)
        {
            return defaultValue;
        }

        protected override bool HasData(string key)
        {
            return false;
        }

        protected override void DeleteData(string key)
        {

        }

        protected override void DeleteAllData()
        {

        }

        protected override void OnLoadDataHandle(string slotName)
        {

        }

        protected virtual void OnUpdateHandle()
        {

        }
    }
}
