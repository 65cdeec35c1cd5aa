/*
 * Runs slot save, load and delete through Visitor.SaveData.Default and reports each result to this
 * manager's handlers first, then to the caller's callbacks. Init binds a separate description file
 * and registers a SlotDescriptionData as its sub data, so each slot can carry an info string. Save
 * and delete update that description and fire OnSlotChangedHandle, while load touches neither.
 * Saving with parameter data needs Init first, because the success path writes to the description
 * data.
 */
using PrineBex;

/// <summary>
/// 存储槽处理
/// </summary>
public class SaveSlotManager
{
    public delegate void ErrorHandle(string slotName, string reason);
    public delegate void SlotHandle(string slotName);

#region   event
    /// <summary>
    /// 存储槽状态改变
    /// </summary>
    public SlotHandle OnSlotChangedHandle;

    /// <summary>
    /// 保存存储槽成功
    /// </summary>
    public SlotHandle OnSlotSaveSuccessHandle;
    
    /// <summary>
    /// 保存存储槽失败
    /// </summary>
    public ErrorHandle OnSlotSaveFailHandle;

    /// <summary>
    /// 成功加载存储槽
    /// </summary>
    public SlotHandle OnSlotLoadSuccessHandle;

    /// <summary>
    /// 加载存储槽失败
    /// </summary>
    public ErrorHandle OnSlotLoadFailHandle;

    /// <summary>
    /// 存储槽删除成功
    /// </summary>
    public SlotHandle OnSlotDeleteSuccessHandle;

    /// <summary>
    /// 存储槽删除失败
    /// </summary>
    public ErrorHandle OnSlotDeleteFailHandle;

#endregion
    /// <summary>
    /// 存储描述信息的文件
    /// </summary>
    BaseSaveData _slotDescriptionFile;
    /// <summary>
    /// 存储的描述文件内容
    /// </summary>
    SlotDescriptionData _slotDescriptionData;

    /// <summary>
    /// 初始化存储槽
    /// </summary>
    /// <param name="slotDescriptionData"></param>
    public void Init(BaseSaveData slotDescriptionData)
    {
        // The previous description file is disposed before being replaced; passing null leaves
        // IsEnable false.
        if (_slotDescriptionFile != null)
        {
            _slotDescriptionFile.Dispose();
        }
        _slotDescriptionFile = slotDescriptionData;

        if (_slotDescriptionFile != null)
        {
            // A new description object is made for each non-null file and registered as its sub
            // data.
            _slotDescriptionData = new SlotDescriptionData();
            _slotDescriptionFile.RegisterSubData(_slotDescriptionData);
        }
    }

    /// <summary>
    /// 存储槽描述信息文件的子存储描述
    /// </summary>
    public SlotDescriptionData SlotDescriptionData {
        get {
            return _slotDescriptionData;
        }
    }

	/// <summary>
	/// 获取存储槽描述信息文件
	/// </summary>
	public BaseSaveData SlotDescriptionFileData {
        get {
            return _slotDescriptionFile;
        }
    }

    /// <summary>
    /// 是否已初始化 （对存储描述信息文件设置监听后才是可用的）
    /// </summary>
    public bool IsEnable {
        get {
            return _slotDescriptionFile != null;
        }
    }

#region    slot
    /// <summary>
    /// 保存存储槽，根据存储槽参数保存存储槽
    /// !警告，调用之前请先判断是不是有存储文件监听，有的话才能保存，否则没法显示在存储界面上
    /// </summary>
    /// <param name="slotName"></param>
    /// <param name="slotParamData"></param>
    public void SaveSlot(string slotName, SlotParamData slotParamData, BaseSaveData.SuccessHandle successHandle, BaseSaveData.ErrorHandle failHandle)
    {
        // A SlotSaveParam is passed only when an icon is given; otherwise the store receives null.
        SlotSaveParam param = null;
        if (slotParamData != null)
        {
            if (slotParamData.icon != null)
            {
                param = new SlotSaveParam();
                param.icon = slotParamData.icon;
            }
        }
        Visitor.SaveData.Default.SaveSlot(slotName, param, (slot) => {
            
            // The info is recorded before the change and success handlers run, so listeners read
            // the updated description. An empty info is ignored by SaveSlotParam.
            if (slotParamData != null)
            {
                _slotDescriptionData.SaveSlotParam(slot, slotParamData.info);
            }
            SlotChanged(slot);
            if(OnSlotSaveSuccessHandle != null)
            {
                OnSlotSaveSuccessHandle(slot);
            }

            if (successHandle != null)
            {
                successHandle(slot);
            }

        }, (slot, reason) =>
        {
            // On failure, the description is not touched and the manager's handler runs before the
            // caller's.
            if (OnSlotSaveFailHandle != null)
            {
                OnSlotSaveFailHandle(slot, reason);
            }

            if(failHandle != null)
            {
                failHandle(slot, reason); 
            }
        });
    }

    /// <summary>
    /// 加载存储槽
    /// </summary>
    /// <param name="slotName"></param>
    public void LoadSlot(string slotName, BaseSaveData.SuccessHandle successHandle, BaseSaveData.ErrorHandle failHandle)
    {
        // Loading neither changes the description nor fires OnSlotChangedHandle.
        Visitor.SaveData.Default.LoadSlot(slotName, (slot) =>
        {

            if (OnSlotLoadSuccessHandle != null)
            {
                OnSlotLoadSuccessHandle(slot);
            }

            if (successHandle != null)
            {
                successHandle(slot);
            }

        }, (slot, reason) =>
        {
            if (OnSlotLoadFailHandle != null)
            {
                OnSlotLoadFailHandle(slot, reason);
            }

            if (failHandle != null)
            {
                failHandle(slot, reason);
            }
        });
    }

    /// <summary>
    /// 删除存储槽
    /// </summary>
    /// <param name="slotName"></param>
    public void DeleteSlot(string slotName, BaseSaveData.SuccessHandle successHandle, BaseSaveData.ErrorHandle failHandle)
    {
        Visitor.SaveData.Default.DeleteSlot(slotName, (slot) =>
        {
            // The slot's description entry is removed only after the store reports the slot
            // deleted; without Init there is no description data to remove it from.
            if (_slotDescriptionData != null)
            {
                _slotDescriptionData.DeleteSlotParam(slot);
            }
            SlotChanged(slot);
            if (OnSlotDeleteSuccessHandle != null)
            {
                OnSlotDeleteSuccessHandle(slot);
            }
            if (successHandle != null)
            {
                successHandle(slot);
            }

        }, (slot, reason) =>
        {
            // A failed delete keeps the slot's description entry.
            if (OnSlotDeleteFailHandle != null)
            {
                OnSlotDeleteFailHandle(slot, reason);
            }


            if (failHandle != null)
            {
                failHandle(slot, reason);
            }
        });
    }
    /// <summary>
    /// Fired only after a successful save or delete.
    /// </summary>
    void SlotChanged(string slotName)
    {
        if (OnSlotChangedHandle != null) {
            OnSlotChangedHandle(slotName);
        }
    }

    /// <summary>
    /// 是否存在数据存储槽
    /// </summary>
    /// <param name="slotName"></param>
    /// <returns></returns>
    public bool HasSlot(string slotName)
    {
        // Asks the store directly, so a slot saved without info still counts even though it has no
        // description entry.
        return Visitor.SaveData.Default.HasSlot(slotName);
    }


#endregion
}
