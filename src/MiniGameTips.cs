/*
 * Hides itself when the user setting for mini-game tips is off; a click asks the shared content
 * panel to display this tip's id.
 */
using UnityEngine;
using DG.Tweening;

public class MiniGameTips : BaseObject
{
    public string tipsId;
    public float duration = 5;
    public MiniGameTipsContent content;

    protected override void OnAwake()
    {
        if (!Visitor.UserData.IsOpenMiniGameTips)
        {
            this.gameObject.SetActive(false);
            return;
        }
    }

    public void Click()
    {
        content.DisplayTips(tipsId, duration);
    }
}
