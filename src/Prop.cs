/*
 * A scene prop checks the save data when it wakes and hides its view if its propId is already
 * recorded. Collecting a prop records the id, raises Event_JustCollectProp with the id, world
 * position and prop type, and then hides the view. PropCfg loads Config/Prop records, each with a
 * name and an icon.
 */
using UnityEngine;

///<summary>
/// 场景中可收集的道具
/// </summary>
public class Prop : BaseObject
{
    public enum PropType
    {
        uiProp, // UI上的道具，坐标即UI坐标.
        sceneProp, // 场景中的道具，坐标需要转换到UI.
    }

    public string propId;
    public PropType propType;
    public GameObject view;

    protected override void OnAwake()
    {
        base.OnAwake();

        // Props already collected (or used up) are hidden as soon as they wake.
        if (Visitor.GameSaveData.HadProp(propId))
        {
            RemoveSelf();
        }
    }

    /// <summary>
    /// 收集道具：存入背包，并让道具飞入背包.
    /// </summary>
    public void PickProp()
    {
        // The id is saved before the event is dispatched and before the view is hidden. On the
        // next wake, OnAwake then sees the prop as already had.
        Visitor.GameSaveData.AddProp(propId);
        Visitor.GameEvent.DispatchEvent("Event_JustCollectProp", propId, transform.position, propType);

        RemoveSelf();
    }

    /// <summary>
    /// Only the view object is deactivated. The Prop component itself is not disabled by this call.
    /// </summary>
    private void RemoveSelf()
    {
        view.SetActive(false);
    }
}

public class PropCfg : CSVConfig<PropVO, PropCfg>, IConfigView
{
    public PropCfg() : base("Config/Prop")
    {
    }

    protected override PropVO OnDecodeCSVHandle(CSVLine data, out string key)
    {
        var vo = new PropVO();
        vo.Id = data.GetString("Id");
        vo.Name = data.GetString("Name");
        vo.Icon = data.GetString("Icon");
        key = vo.Id;
        return vo;
    }

    protected override void OnProviderEditorItemHandle(ConfigEditorItem editorItem, PropVO vo)
    {
        editorItem.displayName = $"{vo.Id}({vo.Name})";
    }
}

public class PropVO
{
    public string Id;
    public string Name;
    public string Icon;

    public string PropPath
    {
        // The icon column is prefixed with a folder name. For example, Icon "key" gives
        // "PropIcon/key".
        get { return "PropIcon/" + Icon; }
    }
}
