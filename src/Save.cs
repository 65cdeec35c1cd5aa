/*
 * Holds three save stores: local, default and global. Every key-value and file call goes to
 * Default. Reading an unset store creates a SaveDataForPlayerPres with an empty argument. Global
 * falls back to Default until it is assigned. Assigning a store disposes the one it replaces and
 * rebinds the matching SaveEventDispatcher. Each dispatcher subscribes to one store's events and
 * raises them again without the slot name.
 */
using PrineBex;
using UnityEngine;
public class SaveDataManager
{
    private BaseSaveData m_local;
    private BaseSaveData m_defalut;
    private BaseSaveData m_icloud;
    private BaseSaveData m_global;

    public BaseSaveData Local
    {
        get
        {
            // A store created here is not registered with localEvent; only stores assigned through
            // the setter are, so the dispatcher stays silent until then.
            if (m_local == null)
            {
                m_local = new SaveDataForPlayerPres("");
            }
            return m_local;
        }
        set
        {
            // The replaced store is disposed before the new one is registered, and the dispatcher
            // drops its subscription to the old store.
            if (m_local != null)
            {
                m_local.Dispose();
            }
            m_local = value;
            localEvent.Internal_Register(value);
        }
    }
    public BaseSaveData Default
    {
        get
        {
            if (m_defalut == null)
            {
                m_defalut = new SaveDataForPlayerPres("");
            }
            return m_defalut;
        }
        set
        {
            if (m_defalut != null)
            {
                m_defalut.Dispose();
            }
            m_defalut = value;
            defaultEvent.Internal_Register(value);
        }
    }
    public BaseSaveData Global
    {
        get
        {
            // Until a global store is assigned, Global and Default are the same object, so writes
            // through either reach one store.
            if (m_global == null)
            {
                return Default;
            }
            return m_global;
        }
        set
        {
            if (m_global != null)
            {
                // Only a previously assigned global store is disposed; the Default store returned
                // earlier is left alone.
                m_global.Dispose();
            }
            m_global = value;
            globalEvent.Internal_Register(value);
        }
    }


    /// <summary>
    /// 默认存储的文件夹路径
    /// </summary>
    public string DefaultSaveFolderPath => Application.persistentDataPath;
    

    public void SetData(string key, System.Enum value)
    {
        Default.SetEnum(key, value);
    }

    public void SetData(string key, int value)
    {
        Default.SetInt(key, value);
    }

    public void SetData(string key, float value)
    {
        Default.SetFloat(key, value);
    }

    public void SetData(string key, bool value)
    {
        Default.SetBool(key, value);
    }

    public void SetData(string key, string value)
    {
        Default.SetString(key, value);
    }

    /// <summary>
    /// The enum overload returns the stored value as an int, not as the enum type.
    /// </summary>
    public int GetData(string key, System.Enum defaultValue)
    {
        return Default.GetEnum(key, defaultValue);
    }

    public int GetData(string key, int defaultValue)
    {
        return Default.GetInt(key, defaultValue);
    }

    public float GetData(string key, float defaultValue)
    {
        return Default.GetFloat(key, defaultValue);
    }

    public bool GetData(string key, bool defaultValue)
    {
        return Default.GetBool(key, defaultValue);
    }

    public string GetData(string key, string defaultValue)
    {
        return Default.GetString(key, defaultValue);
    }


    public bool HasData(string key)
    {
        return Default.HasKey(key);
    }


    public void DeleteData(string key)
    {
        Default.DeleteKey(key);
    }

    public void DeleteAllData()
    {
        Default.DeleteAll();
    }


    public void SaveNow()
    {
        Default.SaveDataNow();
    }

    /// <summary>
    /// Save and SaveNow both write Default immediately.
    /// </summary>
    public void Save()
    {
        Default.SaveDataNow();
    }

    public void DeleteSaveFile()
    {
        Default.DeleteSaveFile();
    }

    /// <summary>
    /// Each dispatcher follows only the store assigned through the matching property setter.
    /// </summary>
    public SaveEventDispatcher localEvent = new SaveEventDispatcher();

    public SaveEventDispatcher defaultEvent = new SaveEventDispatcher();

    public SaveEventDispatcher globalEvent = new SaveEventDispatcher();
}

/// <summary>
/// Turns a store's slot-named events into parameterless success handlers and reason-only error
/// handlers that callers can assign directly.
/// </summary>
public class SaveEventDispatcher
{
    public delegate void SuccessHandle();

    public delegate void ErrorHandle(string reason);

    public SuccessHandle OnReloadHandle;
    public ErrorHandle OnLoadFailHandle;

    public SuccessHandle OnSavingHandle;
    public SuccessHandle OnSaveEndHandle;
    public SuccessHandle OnSaveSuccessHandle;
    public ErrorHandle OnSaveFailHandle;

    public SuccessHandle OnDeleteSuccessHandle;
    public ErrorHandle OnDeleteErrorHandle;

    BaseSaveData _saveData;

    internal void Internal_Register(BaseSaveData saveData)
    {
        // Unsubscribing first means a replaced store's events stop reaching these handlers;
        // registering null leaves the dispatcher unsubscribed.
        if (_saveData != null)
        {
            RemoveListener(_saveData);
        }
        _saveData = saveData;
        AddListener(_saveData);
    }

    /// <summary>
    /// Hooks all eight store events.
    /// </summary>
    void AddListener(BaseSaveData saveData)
    {
        if (saveData == null)
        {
            return;
        }
        saveData.OnSavingHandle += OnSaving;
        saveData.OnSaveEndHandle += OnSaveEnd;
        saveData.OnSaveSuccessHandle += OnSaveSuccess;
        saveData.OnSaveErrorHandle += OnSaveError;
        saveData.OnDeleteSuccessHandle += OnDeleteSuccess;
        saveData.OnDeleteErrorHandle += OnDeleteError;
        saveData.OnLoadSuccessHandle += OnLoadSuccess;
        saveData.OnLoadErrorHandle += OnLoadError;


    }


    void RemoveListener(BaseSaveData saveData)
    {
        if (saveData == null)
        {
            return;
        }
        saveData.OnSavingHandle -= OnSaving;
        saveData.OnSaveEndHandle -= OnSaveEnd;
        saveData.OnSaveSuccessHandle -= OnSaveSuccess;
        saveData.OnSaveErrorHandle -= OnSaveError;
        saveData.OnDeleteSuccessHandle -= OnDeleteSuccess;
        saveData.OnDeleteErrorHandle -= OnDeleteError;
        saveData.OnLoadSuccessHandle -= OnLoadSuccess;
        saveData.OnLoadErrorHandle -= OnLoadError;

    }

    /// <summary>
    /// Each relay drops the slot name and calls its handler only when one is assigned.
    /// </summary>
    void OnDeleteSuccess(string slotname)
    {
        if (OnDeleteSuccessHandle != null)
        {
            OnDeleteSuccessHandle();
        }
    }

    void OnDeleteError(string slotname, string reason)
    {
        if (OnDeleteErrorHandle != null)
        {
            OnDeleteErrorHandle(reason);
        }
    }

    void OnSaveSuccess(string slotname)
    {
        if (OnSaveSuccessHandle != null)
        {
            OnSaveSuccessHandle();
        }
    }

    void OnSaveError(string slotname, string reason)
    {
        if (OnSaveFailHandle != null)
        {
            OnSaveFailHandle(reason);
        }
    }

    void OnSaving(string slotname)
    {
        if (OnSavingHandle != null)
        {
            OnSavingHandle();
        }
    }


    void OnSaveEnd(string slotname)
    {
        if (OnSaveEndHandle != null)
        {
            OnSaveEndHandle();
        }
    }


    /// <summary>
    /// A successful load is reported through OnReloadHandle.
    /// </summary>
    void OnLoadSuccess(string slotname)
    {
        if (OnReloadHandle != null)
        {
            OnReloadHandle();
        }
    }

    void OnLoadError(string slotname, string reason)
    {
        if (OnLoadFailHandle != null)
        {
            OnLoadFailHandle(reason);
        }
    }
}
