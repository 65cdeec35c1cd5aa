/*
 * Base class for keyed save storage shared by registered sub-save objects. Concrete subclasses do
 * the actual reading, writing and deleting through the abstract SetData, GetData and On…Handle
 * hooks. A load or save stores the caller's callbacks, sets a busy flag and calls the subclass
 * hook. The flag stays set until the subclass reports back through LoadDataSuccess or
 * LoadDataFail, or SaveSuccess or SaveFail. Those methods clear the flag and fire both the stored
 * per-call callbacks and the public delegate fields. Each typed getter and setter prefixes the key
 * with the user id, and sub-save objects are called before and after each save, after each load,
 * and after DeleteAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace PrineBex
{
    public abstract class BaseSaveData : IDisposable
    {
        #region : 成员变量 :

        /// <summary>
        /// These public delegates fire for every load, save or delete, whoever started it. The
        /// private handlers below reach only the caller of one particular call.
        /// </summary>
        [HideInInspector]
        public SuccessHandle OnSavingHandle;

        [HideInInspector]
        public SuccessHandle OnSaveEndHandle;

        [HideInInspector]
        public SuccessHandle OnSaveSuccessHandle;

        [HideInInspector]
        public ErrorHandle OnSaveErrorHandle;

        [HideInInspector]
        public SuccessHandle OnLoadSuccessHandle;

        [HideInInspector]
        public ErrorHandle OnLoadErrorHandle;

        [HideInInspector]
        public SuccessHandle OnDeleteSuccessHandle;

        [HideInInspector]
        public ErrorHandle OnDeleteErrorHandle;

        /// <summary>
        /// Never null after construction, because the constructor substitutes a default; LogInfo
        /// and LogError read it without a check.
        /// </summary>
        private BaseSaveSetting _saveSetting;
        /// <summary>
        /// Load callbacks for the load in progress. They are captured and cleared when the load
        /// ends, whether it succeeds or fails.
        /// </summary>
        private SuccessHandle _successHandle;
        private ErrorHandle _failHandle;
        /// <summary>
        /// Callbacks for the slot save in progress. They are not cleared after firing; each
        /// SaveSlot call replaces them.
        /// </summary>
        private SuccessHandle _slotSaveSuccessHandle;
        private ErrorHandle _slotSaveFailHandle;
        /// <summary>
        /// Callbacks set by DeleteSlot. They are not cleared, so a later DeleteSuccess or
        /// DeleteFail with no new DeleteSlot call reaches them again.
        /// </summary>
        private SuccessHandle _deleteSuccessHandle;
        private ErrorHandle _deleteFailHandle;
        /// <summary>
        /// Set true by the first successful load; nothing in this class sets it back to false.
        /// </summary>
        private bool _hasDataPrepared;
        /// <summary>
        /// Created on the first RegisterSubData, so every use checks it for null.
        /// </summary>
        private List<ISubSaveData> _subSaveDatas;
        /// <summary>
        /// Together with _isSaving, this makes up IsBusy.
        /// </summary>
        private bool _isLoading = false;
        private bool _isSaving = false;
        /// <summary>
        /// When this is empty, ExchangeKey leaves keys unprefixed.
        /// </summary>
        private string _userId = "";

        #endregion

        #region : 构造函数 :

        /// <summary>
        /// OnInitHandle is virtual and runs inside the base constructor, so an override runs before
        /// the subclass constructor body.
        /// </summary>
        public BaseSaveData(string userId, BaseSaveSetting setting = null)
        {
            if (setting == null)
                setting = new BaseSaveSetting();
            this._saveSetting = setting;
            _userId = userId;
            OnInitHandle();
        }
        #endregion

        #region : 系统函数 :

        /// <summary>
        /// Sub-save objects are dropped from the list without being notified; only OnDestroyHandle
        /// runs afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_subSaveDatas != null)
            {
                _subSaveDatas.Clear();
            }
            OnDestroyHandle();
        }
        #endregion

        #region : 数据保存操作 :

        public delegate void SuccessHandle(string slotName);
        public delegate void ErrorHandle(string slotName, string reason);

        public void RegisterSubData(ISubSaveData subData)
        {
            if (_subSaveDatas == null)
                _subSaveDatas = new List<ISubSaveData>();
            // A duplicate registration is ignored, so Internal_Init runs once per object. A null
            // argument passes the Contains check and then throws at Internal_Init.
            if (!_subSaveDatas.Contains(subData))
            {
                subData.Internal_Init(this);
                _subSaveDatas.Add(subData);
                // A late registrant, added after a load has already finished, gets its after-load
                // hook at once with a null slot, so it still sees the loaded values.
                if (_hasDataPrepared)
                {
                    subData.Internal_LoadDataAfter(null);
                }
            }
        }

        public void UnRegisterSubData(ISubSaveData subData)
        {
            if (_subSaveDatas == null)
                return;
            // Removal does not call any hook on the sub-save object.
            if (_subSaveDatas.Contains(subData))
            {
                _subSaveDatas.Remove(subData);
            }
        }
        /// <summary>
        /// 进行本地数据读取
        /// </summary>
        /// <param name="successHandle">成功操作句柄</param>
        /// <param name="failHandle">失败操作句柄</param>
        public void LoadData(SuccessHandle successHandle, ErrorHandle failHandle)
        {
            // A null slot name means the default save rather than a named slot.
            LoadData(null, successHandle, failHandle);
        }
        /// <summary>
        /// 强制覆盖数据到模型，当云数据需要覆盖本地数据时
        /// </summary>
        public void ForceLoadData(string data)
        {
            // Skips OnLoadDataHandle and the busy check and runs the whole success path with the
            // given string. If a LoadData call is pending, its success callback fires with this
            // data.
            LoadDataSuccess(data);
        }
        /// <summary>
        /// 当需要强制进行数据保存时调用，正式使用项目中严禁调用，主要是用于开发时为了在崩溃中断发生时，可以进行强制存档
        /// </summary>
        public void SaveDataNow()
        {
            // Saves to the null slot. SaveSuccess therefore reaches only the public events, never
            // the slot callbacks.
            SaveDataNow(null);
        }

        /// <summary>
        /// Unlike a save, a load has no busy check. A second call before the first finishes
        /// overwrites the first call's callbacks, so only the last caller is notified.
        /// </summary>
        private void LoadData(string slotName, SuccessHandle successHandle, ErrorHandle failHandle)
        {
            _isLoading = true;
            _successHandle = successHandle;
            _failHandle = failHandle;
            OnLoadDataHandle(slotName);
        }

        /// <summary>
        /// The order matters. Saving marks the busy state, the before-hooks let sub-save objects
        /// write their values into the store, and then the subclass persists the store. The
        /// after-hooks run as soon as OnSaveDataNowHandle returns, which can be before SaveSuccess
        /// if the subclass finishes later.
        /// </summary>
        private void SaveDataNow(string slotName, SlotSaveParam saveParam = null)
        {
            if (IsBusy)
            {
                return;
            }
            //子数据还给父数据，由父数据进行整体保存
            Saving(slotName);
            //调用保存前操作
            if (_subSaveDatas != null)
                _subSaveDatas.ForEach((data) => { data.Internal_SaveDataBefore(slotName); });
            //调用数据保存
            OnSaveDataNowHandle(slotName, saveParam);
            //调用保存后操作
            if (_subSaveDatas != null)
                _subSaveDatas.ForEach((data) => { data.Internal_SaveDataAfter(slotName); });
        }
        #endregion

        #region : 删除操作 :
        /// <summary>
        /// 删除全部数据及存档文件
        /// </summary>
        public void DeleteSaveFile()
        {
            // The keys are cleared and the sub-save objects are notified before the subclass
            // removes the file itself.
            DeleteAll();
            OnDeleteSaveFileHandle();
            LogInfo("DeleteSaveFileHandle!");
        }
        #endregion

        #region : 槽存档操作 :

        /// <summary>
        /// 保存槽
        /// </summary>
        /// <param name="slotName">槽名字</param>
        /// <param name="successHandle">成功回调</param>
        /// <param name="failHandle">失败回调</param>
        public void SaveSlot(string slotName, SlotSaveParam saveParam, SuccessHandle successHandle, ErrorHandle failHandle)
        {
            // Slot callbacks are only set after the slot-support check. If it fails, nothing is
            // called back, and an error is logged. A call made while a load or save is running is
            // dropped without touching the running save's callbacks.
            if (!IsSupportSlot())
            {
                Debug.LogError("该存档模块不支持槽!");
                return;
            }
            if (IsBusy)
            {
                return;
            }
            _slotSaveSuccessHandle = successHandle;
            _slotSaveFailHandle = failHandle;
            SaveDataNow(slotName, saveParam);
        }
        /// <summary>
        /// 加载槽
        /// </summary>
        /// <param name="slotName">槽名字</param>
        /// <param name="successHandle">成功回调</param>
        /// <param name="failHandle">失败回调</param>
        public void LoadSlot(string slotName, SuccessHandle successHandle, ErrorHandle failHandle)
        {
            // Unlike SaveSlot, there is no busy check here; the load starts straight away.
            if (!IsSupportSlot())
            {
                Debug.LogError("该存档模块不支持槽!");
                return;
            }
            LoadData(slotName, successHandle, failHandle);
        }

        /// <summary>
        /// 删除槽存档
        /// </summary>
        /// <param name="slotName"></param>
        /// <param name="successHandle"></param>
        /// <param name="failHandle"></param>
        public void DeleteSlot(string slotName, SuccessHandle successHandle, ErrorHandle failHandle)
        {
            // There is no slot-support or busy check here. The new callbacks replace any earlier
            // delete's callbacks.
            _deleteSuccessHandle = successHandle;
            _deleteFailHandle = failHandle;
            OnDeleteSlotHandle(slotName);
        }
        /// <summary>
        /// 判断是否当前槽
        /// </summary>
        /// <param name="slotName">目标槽名</param>
        /// <returns></returns>
        public bool HasSlot(string slotName)
        {
            return OnHasSlotHandle(slotName);
        }
        /// <summary>
        /// 载入当前槽的用户参数
        /// </summary>
        internal SlotSaveParam Internal_LoadSlotSaveParam(string slotName)
        {
            // The base implementation returns null unless a subclass overrides
            // OnLoadSlotSaveParamHandle.
            return OnLoadSlotSaveParamHandle(slotName);
        }

        protected void SaveSlotSuccess(string slotName)
        {
            if (_slotSaveSuccessHandle != null)
            {
                _slotSaveSuccessHandle(slotName);
            }
        }

        protected void SaveSlotFail(string slotName, string reason)
        {
            if (_slotSaveFailHandle != null)
            {
                _slotSaveFailHandle(slotName, reason);
            }
        }
        #endregion

        #region : 数据读取与删除状态判断 :

        /// <summary>
        /// The flags are cleared first, so callbacks already see IsBusy as false.
        /// OnDataLoadedHandle lets the subclass turn the raw data into the store before the
        /// sub-save objects read it. The caller's callback is captured and the fields are cleared
        /// before anything runs, so a callback that starts a new load keeps its new handlers. After
        /// that come the sub-save hooks, the virtual hook, the public event and finally the
        /// caller's callback.
        /// </summary>
        protected void LoadDataSuccess(string saveData, string slotName = null)
        {
            _isLoading = false;
            _hasDataPrepared = true;
            OnDataLoadedHandle(saveData, slotName);
            SuccessHandle successHandle = _successHandle;
            _successHandle = null;
            _failHandle = null;

            if (_subSaveDatas != null)
                _subSaveDatas.ForEach(data => { data.Internal_LoadDataAfter(slotName); });
            OnLoadDataSuccessHandle();
            if (OnLoadSuccessHandle != null)
                OnLoadSuccessHandle(slotName);
            if (successHandle != null)
            {
                successHandle(slotName);
            }
        }

        /// <summary>
        /// As on the success path, the fail handler is captured and both fields are cleared before
        /// it runs, so a handler that retries keeps its retry's handlers. _hasDataPrepared is left
        /// as it was.
        /// </summary>
        protected void LoadDataFail(string reason, string slotName = null)
        {
            _isLoading = false;
            ErrorHandle failHandle = _failHandle;
            _successHandle = null;
            _failHandle = null;
            if (failHandle != null)
            {
                failHandle(slotName, reason);
            }

            // The public event fires after the caller's handler, which is the reverse of the order
            // on the success path.
            if (OnLoadErrorHandle != null)
                OnLoadErrorHandle(slotName, reason);
        }

        protected void Saving(string slotName = null)
        {
            // This guard makes OnSavingHandle fire only once per save, even if Saving is called
            // again before the save ends.
            if (_isSaving)
            {
                return;
            }
            _isSaving = true;
            if (OnSavingHandle != null)
                OnSavingHandle(slotName);
        }

        protected void SaveEnd(string slotName = null)
        {
            // If no save is running this does nothing, so OnSaveEndHandle cannot fire twice.
            // Calling SaveSuccess twice still fires OnSaveSuccessHandle twice.
            if (!_isSaving)
            {
                return;
            }
            _isSaving = false;
            if (OnSaveEndHandle != null)
                OnSaveEndHandle(slotName);
        }

        protected void SaveSuccess(string slotName = null)
        {
            // The busy state ends before any handler runs, so a handler can start the next save.
            SaveEnd(slotName);
            if (OnSaveSuccessHandle != null)
                OnSaveSuccessHandle(slotName);
            // Slot callbacks are reached only with a non-empty slot name. A null or empty name
            // reaches only the public event.
            if (!string.IsNullOrEmpty(slotName))
            {
                SaveSlotSuccess(slotName);
            }
        }

        protected void SaveFail(string reason, string slotName = null)
        {
            SaveEnd(slotName);
            if (OnSaveErrorHandle != null)
                OnSaveErrorHandle(slotName, reason);
            if (!string.IsNullOrEmpty(slotName))
            {
                SaveSlotFail(slotName, reason);
            }
        }

        protected void DeleteSuccess(string slotName = null)
        {
            // The public event fires first, then the callback from the last DeleteSlot call.
            if (OnDeleteSuccessHandle != null)
                OnDeleteSuccessHandle(slotName);
            if (_deleteSuccessHandle != null)
                _deleteSuccessHandle(slotName);
        }

        protected void DeleteFail(string reason, string slotName = null)
        {
            if (OnDeleteErrorHandle != null)
                OnDeleteErrorHandle(slotName, reason);
            if (_deleteFailHandle != null)
                _deleteFailHandle(slotName, reason);
        }
        #endregion

        #region : 基础改写方法 :

        //字符串
        public void SetString(string key, string value)
        {
            // With user id "u1", the key "coins" is stored as "u1_coins", and that prefixed key is
            // what gets logged.
            key = ExchangeKey(key);
            SetData(key, value);
            LogInfo(string.Format("SetString:key={0} value={1}", key, value));
        }
        //浮点类型
        public void SetFloat(string key, float value)
        {
            key = ExchangeKey(key);
            SetData(key, value);
            LogInfo(string.Format("SetFloat:key={0} value={1}", key, value));
        }
        //整型
        public void SetInt(string key, int value)
        {
            key = ExchangeKey(key);
            SetData(key, value);
            LogInfo(string.Format("SetInt:key={0} value={1}", key, value));
        }
        //枚举
        public void SetEnum(string key, Enum value)
        {
            // The value is stored through SetInt as value.GetHashCode(). GetEnum returns that int,
            // not an Enum.
            SetInt(key, value.GetHashCode());
        }
        //布尔值
        public void SetBool(string key, bool value)
        {
            // The value is stored as 1 or 0. GetBool treats any nonzero int as true.
            SetInt(key, value ? 1 : 0);
        }



        //字符串
        public string GetString(string key, string defaultValue = "")
        {
            key = ExchangeKey(key);
            return GetData(key, defaultValue);
        }
        //浮点类型
        public float GetFloat(string key, float defaultValue = 0.0f)
        {
            key = ExchangeKey(key);
            return GetData(key, defaultValue);
        }
        //整型
        public int GetInt(string key, int defaultValue = 0)
        {
            key = ExchangeKey(key);
            return GetData(key, defaultValue);
        }
        //枚举
        public int GetEnum(string key, Enum defaultValue)
        {
            return GetInt(key, defaultValue.GetHashCode());
        }
        //布尔值
        public bool GetBool(string key, bool defaultValue = false)
        {
            return GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        /// <summary>
        /// 判断该key是否存在
        /// </summary>
        /// <param name="key">目标键值</param>
        /// <returns></returns>
        public bool HasKey(string key)
        {
            return HasData(ExchangeKey(key));
        }
        //删除某个key
        public void DeleteKey(string key)
        {
            // HasKey prefixes the key itself, so the prefix is applied only after the check.
            // Prefixing first would look up "u1_u1_coins".
            if (!HasKey(key))
                return;
            key = ExchangeKey(key);
            LogInfo(string.Format("DeleteKey:key={0}", key));
            DeleteData(key);
        }

        //清除所有保存的数据
        public void DeleteAll()
        {
            // The store is cleared before the sub-save objects are told, so their hooks see the
            // emptied data.
            DeleteAllData();
            if (_subSaveDatas != null)
                _subSaveDatas.ForEach((data) =>
                {
                    data.Internal_DataDeleted();
                });

            LogInfo("DeleteAll");
        }

        protected string ExchangeKey(string key)
        {
            // For example, user "u1" and key "coins" give "u1_coins". A null or empty id returns
            // the key unchanged.
            if (!string.IsNullOrEmpty(_userId))
            {
                return _userId + "_" + key;
            }

            return key;
        }

        public string UserId
        {
            get { return _userId; }
        }

        public bool HasDataPrepared
        {
            get { return _hasDataPrepared; }
        }

        /// <summary>
        /// True as soon as any registered sub-save object is dirty, and the loop stops there. It is
        /// false when none are registered.
        /// </summary>
        protected bool IsSubDataDirty
        {
            get
            {
                bool result = false;
                if (_subSaveDatas != null)
                {
                    for (int i = 0; i < _subSaveDatas.Count; i++)
                    {
                        if (_subSaveDatas[i].IsDirty)
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// 设置数据到本地
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        protected abstract void SetData(string key, string value);
        /// <summary>
        /// There is one overload per stored type. The typed public setters pick the overload by
        /// their value type.
        /// </summary>
        protected abstract void SetData(string key, float value);
        protected abstract void SetData(string key, int value);

        /// <summary>
        /// 从本地获取数据
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="defaultValue">缺省值</param>
        /// <returns></returns>
        protected abstract string GetData(string key, string defaultValue = "");
        protected abstract float GetData(string key, float defaultValue = 0.0f);
        protected abstract int GetData(string key, int defaultValue = 0);
        protected abstract bool HasData(string key);

        /// <summary>
        /// 删除某个key的数据
        /// </summary>
        /// <param name="key">目标键</param>
        protected abstract void DeleteData(string key);
        /// <summary>
        /// 删除Player本地全部数据 
        /// </summary>
        protected abstract void DeleteAllData();
        /// <summary>
        /// 删除游戏存档文件，如果是PlayerPrefs则无操作
        /// </summary>
        protected abstract void OnDeleteSaveFileHandle();

        /// <summary>
        /// 开始从本地载入数据，主要用于存档加密处理，可设为virtual
        /// </summary>
        protected abstract void OnLoadDataHandle(string slotName);
        /// <summary>
        /// 立即保存当前数据到本地，主要是将_saveData中的数据覆盖到本地，可设为virtual
        /// </summary>
        protected abstract void OnSaveDataNowHandle(string slotName, SlotSaveParam saveParam);

        /// <summary>
        /// 删除槽存档
        /// </summary>
        /// <param name="slotName"></param>
        protected abstract void OnDeleteSlotHandle(string slotName);
        /// <summary>
        /// 判断槽存档是否存在
        /// </summary>
        /// <param name="slotName"></param>
        /// <returns></returns>
        protected abstract bool OnHasSlotHandle(string slotName);
        #endregion

        #region : 一些回调方法 :

        /// <summary>
        /// This runs from the base constructor, before the subclass constructor body.
        /// </summary>
        protected virtual void OnInitHandle() { }
        /// <summary>
        /// 数据加载成功时调用，可设为virtual
        /// </summary>
        protected virtual void OnLoadDataSuccessHandle() { }
        /// <summary>
        /// Receives the raw loaded string and the slot name before any sub-save hook runs.
        /// </summary>
        protected virtual void OnDataLoadedHandle(string data, string slotName) { }
        /// <summary>
        /// 获取当前槽的用户参数
        /// </summary>
        protected virtual SlotSaveParam OnLoadSlotSaveParamHandle(string slotName)
        {
            return null;
        }

        protected virtual void OnDestroyHandle() { }
        #endregion

        #region : 返回状态 :

        public BaseSaveSetting Setting
        {
            get { return _saveSetting; }
        }
        public bool IsSaving
        {
            get { return _isSaving; }
        }
        /// <summary>
        /// True while a load or a save is unfinished. Saves started during that time are dropped,
        /// but loads are not.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                if (_isLoading)
                    return true;
                if (IsSaving)
                    return true;
                return false;
            }
        }

        public bool IsLoaded
        {
            get
            {
                return _hasDataPrepared;
            }
        }

        #endregion

        #region : 其它方法 :
        /// <summary>
        /// 支持槽保存功能
        /// </summary>
        /// <returns></returns>
        protected abstract bool IsSupportSlot();
        /// <summary>
        /// 显示调试信息
        /// </summary>
        /// <param name="info">调试信息</param>
        protected void LogInfo(string info)
        {
            // Output only appears when debugMode is on, and each message is tagged with the user
            // id.
            if (_saveSetting.debugMode)
            {
                Debug.Log(string.Format("[Debug Slot_{0}]:{1}", _userId, info));
            }
        }
        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="info"></param>
        protected void LogError(string info)
        {
            if (_saveSetting.debugMode)
            {
                Debug.LogError(string.Format("[Debug Slot_{0}]:{1}", _userId, info));
            }
        }
        #endregion
    }

    /// <summary>
    /// When BaseSaveData gets a null setting, it uses a plain new instance of this: debugMode off
    /// and saveInterval 5.
    /// </summary>
    public class BaseSaveSetting
    {
        public bool debugMode;
        /// <summary>
        /// 存储时，下次存储最短时间间隔（default:5）
        /// </summary>
        public float saveInterval = 5;
        public EncryptType encryptType;
    }
}
