/*
 * Represents a pill placed in the scene. On wake it hides its view if the save data says the pill
 * was already collected. PickPill sends the pill's icon, id and pick position as a TryGetPill game
 * event, then hides the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

///<summary>
/// 恢复道具
/// </summary>
public class PillItem : BaseObject
{
    private IEnumerable PillList
    {
        get { return ConfigUtil.GetConfigDropdownItems(CSVConfig<PillVO, PillCfg>.Instance); }
    }

    public SpriteRenderer iconRender;
    public Transform pickAnchor;
    public GameObject view;

    [Header("属性")]
    public string pillId;

    protected override void OnAwake()
    {
        base.OnAwake();

        UpdatePillState();
    }

    public void PickPill()
    {
        PillGetEventData data = new PillGetEventData();
        data.icon = iconRender.sprite;
        data.pillId = pillId;
        data.fromPos = pickAnchor.position;
        // The event carries the anchor's world position at pick time, so listeners can start from
        // where the pill was.
        Visitor.GameEvent.DispatchEvent("TryGetPill", data);

        RemoveSelf();
    }

    private void UpdatePillState()
    {
        if (Visitor.GameSaveData.IsPillGot(pillId))
        {
            RemoveSelf();
        }
    }

    private void RemoveSelf()
    {
        // Only the view child is deactivated; this component and its GameObject stay active.
        view.SetActive(false);
    }
}
