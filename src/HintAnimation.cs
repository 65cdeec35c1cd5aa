/*
 * Drives a pooled Spine hint bubble that ObjectControl shows next to a game object. HintOpenParam
 * carries the per-opening options: the click callback, an optional sorting override, the open
 * position and which animation set to use. TurnOnHandle applies those options, plays the open
 * animation and then loops openNormal, enables the click area and increments the
 * GameStateController hint counter. TurnOffHandle clears the options, plays close, disables the
 * click area and decrements the counter, and CloseFinish then hides the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;
using System;

[System.Serializable]
public class HintAnimParam
{
    public string name;
    [SpineAnimation(dataField = "skAnim")]
    public string open;
    [SpineAnimation(dataField = "skAnim")]
    public string openNormal;
    [SpineAnimation(dataField = "skAnim")]
    public string close;
}

public class HintOpenParam
{
    public ButtonType buttonType;
    public Action clickHandle = null;

    //下面两个属性如果有值，则为强行更新hint动画的sortingLayerName的名称。并且，打开之后的位置改变为以target为基准，而不是默认的锚点位置。这样规避了hint必须和脚本物体成为父子关系的这一要求，做的一个定制功能。
    public string sortingLayerName = "";
    /// <summary>
    /// This value is used only when sortingLayerName is non-empty; otherwise the hint's default
    /// layer and order apply.
    /// </summary>
    public int sortingOrder = -1;

    public UnityEngine.Vector3 openPos = Vector3.zero;
    public HintType hintType = HintType.none;
}

public class HintAnimation : TriggerObject
{
    public SkeletonAnimation skAnim;
    [SpineAnimation(dataField = "skAnim")]
    public string empty;
    public HintAnimParam[] animations;

    public GameObject clickArea;

    [SortingLayer]
    public string defaultLayer = "";
    public int defaultOrder = 0;

    public HintOpenParam openParam = null;

    SKAnimCtl skAnimCtl;
    HintAnimParam curAnim;
    
    protected override void OnAwake()
    {
        base.OnAwake();
        skAnimCtl = new SKAnimCtl(skAnim);
        // The click listener is registered once here, but the area stays hidden until the hint
        // opens.
        UIEventListener.Get(clickArea).onClick += OnTapHandle;
        clickArea.SetActive(false);
    }

    private void OnTapHandle(GameObject go, PointerEventData eventdata)
    {
        if (openParam != null && openParam.clickHandle != null)
        {
            openParam.clickHandle();
        }
    }

    void ChangeHintType(HintType type)
    {
        // The enum's integer value indexes the array, so the entries in animations must follow the
        // HintType order.
        curAnim = animations[(int)type];
    }

    public void OpenMe()
    {
        TurnOn();
    }

    public void CloseMe()
    {
        TurnOff();
    }

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();

        UpdateParam();

        skAnimCtl.PlayAnimation(curAnim.open, false, OpenFinish);
        clickArea.SetActive(true);
        Visitor.GameState.HintAnimationOpened();
    }

    private void OpenFinish()
    {
        skAnimCtl.PlayAnimation(curAnim.openNormal, true);
    }

    /// <summary>
    /// When openParam is null, the position and animation set stay as they were from the last
    /// opening, and only the default sorting is applied.
    /// </summary>
    private void UpdateParam()
    {
        string layerName = "";
        int order = 0;
        if (openParam != null)
        {
            //UpdateSortingLayer
            if (!string.IsNullOrEmpty(openParam.sortingLayerName))
            {
                layerName = openParam.sortingLayerName;
                order = openParam.sortingOrder;
            }
            transform.position = openParam.openPos;
            ChangeHintType(openParam.hintType);
        }
        if (string.IsNullOrEmpty(layerName))
        {
            layerName = defaultLayer;
            order = defaultOrder;
        }
        skAnimCtl.UpdateSortingLayer(layerName, order);
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        // openParam is cleared before the close plays, but curAnim keeps the set chosen at
        // opening, so close matches the set that was opened.
        openParam = null;
        skAnimCtl.PlayAnimation(curAnim.close, false, CloseFinish);
        clickArea.SetActive(false);
        Visitor.GameState.HintAnimationClosed();
    }

    void CloseFinish()
    {
        skAnimCtl.PlayAnimation(empty, true);
        // Hiding happens only after the close animation finishes, so the object stays visible
        // while it plays.
        gameObject.SetActive(false);
    }
}
