/*
 * Base for sections of a save store, one Singleton per subtype, arranged as a tree through
 * children. Each Internal_ lifecycle call runs this node's hook first and then passes the call to
 * the children in list order. Internal_Init sets the owner store for the whole tree and must come
 * before SaveNow, which goes through Owner. A node counts as dirty when its own flag or any
 * child's is set.
 */
using PrineBex;
using System.Collections.Generic;
using ObvaLor;

public class SubSaveData<T> : Singleton<T>, ISubSaveData where T : SubSaveData<T>
{
    public List<ISubSaveData> children;

    bool isDirty;

    private BaseSaveData owner;

    public void Internal_Init(BaseSaveData owner)
    {
        // The same owner is handed to every child, so the whole tree shares one store.
        this.owner = owner;
        OnInitHandle();

        if (children != null)
        {
            children.ForEach(data=> {
                data.Internal_Init(owner);
            });
        }
    }

    public void Internal_SaveDataBefore(string slotName)
    {
        OnSaveBeforeHandle(slotName);

        if (children != null)
        {
            children.ForEach(data => {
                data.Internal_SaveDataBefore(slotName);
            });
        }
    }

    public void Internal_SaveDataAfter(string slotName)
    {
        // Only this node's flag is cleared here; each child clears its own flag in its own
        // Internal_SaveDataAfter.
        SetDirty(false);

        OnSaveAfterHandle(slotName);

        if (children != null)
        {
            children.ForEach(data => {
                data.Internal_SaveDataAfter(slotName);
            });
        }
    }

    public void Internal_LoadDataAfter(string slotName)
    {
        OnLoadAfterHandle(slotName);

        if (children != null)
        {
            children.ForEach(data => {
                data.Internal_LoadDataAfter(slotName);
            });
        }
    }

    public void Internal_DataDeleted()
    {
        OnDataDeletedHandle();

        if (children != null)
        {
            children.ForEach(data => {
                data.Internal_DataDeleted();
            });
        }
    }




    /// <summary>
    /// Repeated children are not added twice. A child added after Internal_Init gets no owner until
    /// Internal_Init runs again.
    /// </summary>
    public void CreateChildren(ISubSaveData saveData)
    {
        if(children == null)
        {
            children = new List<ISubSaveData>();
        }

        if (!children.Contains(saveData))
        {
            children.Add(saveData);
        }
    }


    /// <summary>
    /// 执行初始化回调
    /// </summary>
    protected virtual void OnInitHandle()
    {

    }

	/// <summary>
	/// 数据保存之前触发
	/// </summary>
	/// <param name="slotName"></param>
	protected virtual void OnSaveBeforeHandle(string slotName)
    {

    }

	/// <summary>
	/// 保存之后回调
	/// </summary>
	protected virtual void OnSaveAfterHandle(string slotName)
    {

    }


	/// <summary>
	/// 加载之后回调
	/// </summary>
	/// <param name="slotName"></param>
	protected virtual void OnLoadAfterHandle(string slotName)
    {

    }

    /// <summary>
    /// 存储文件被删除后的处理
    /// </summary>
    protected virtual void OnDataDeletedHandle()
    {

    }


    protected virtual void OnDirtyHandle()
    {

    }

    /// <summary>
    /// Sets the flag and calls OnDirtyHandle, whereas SetDirty(bool) changes the flag without
    /// calling it.
    /// </summary>
    public void SetDirty()
    {
        SetDirty(true);
        OnDirtyHandle();
    }

    public void SetDirty(bool dirty)
    {
        isDirty = dirty;
    }

    


    public void SaveNow()
    {
        Owner.SaveDataNow();
    }

    public string ToJson(object data)
    {
        return JsonUtil.ToJson(data);
    }

    public T0 FromJson<T0>(string json)
    {
        return JsonUtil.FromJson<T0>(json);
    }

    public virtual bool IsDirty
    {
        get {
            // Example: a clean node whose second child is dirty returns true; the search stops at
            // the first dirty child.
            if (isDirty == true)
            {
                return true;
            }
            if (children != null)
            {
                for(int i = 0;i< children.Count; i++)
                {
                    if (children[i].IsDirty == true)
                    {
                        return true;
                    }
                }
            }
            return false; 
        }
    }

    public BaseSaveData Owner
    {
        get { return owner; }
    }
}
