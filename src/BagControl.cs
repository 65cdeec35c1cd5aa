/*
 * Runs the in-game bag bar. It listens for game events, lays out the collected props from save
 * data as pooled items one page at a time, and sizes the bar background and slide-in tween to fit
 * them. Open and close requests arrive through the Event_ShowBag listener and are refused while
 * isBagTweenPlaying is set, until BagTweenComplete clears it. Selection, the timed name popup,
 * keyboard neighbour links and gamepad dragging all act on the pooled items. oldSelectItem
 * remembers the last selection across refreshes, and dragBagItem holds the one item being moved.
 * Collected props fly in as pooled effects and refresh the bag if it is open.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// 背包的控制.
/// </summary>
// ReSharper disable once CheckNamespace
public class BagControl : BaseGameObject
{
    /// <summary>
    /// Set in OnAwake and exposed through Instance, so the last BagControl to wake is the one
    /// returned.
    /// </summary>
    private static BagControl instance;

    public GameObject propPrefab;
    public Transform propContainer;
    public RectTransform propGrid; // Console中的grid层.
    public TweenAnchoredPosition bagTweenPos;
    public EgoPlayTween bagTween;
    public Transform dragParent; // 拖拽的父物体.
    public Image bgText; // 文本背景
    public Image bagBtn; // 背包按键显示.
    public Sprite[] bagBtnSps; // 按键的图片.
    public GameObject darkObj;
    /// <summary>
    /// Read by CheckOutSize: leftTop's local position gives the minimum x and maximum y of the drag
    /// area, and rightBottom's gives the maximum x and minimum y.
    /// </summary>
    public Transform leftTop;
    public Transform rightBottom; // 允许拖拽的左上角和右下角.
    public GameObject propEffectPrefab;
    public Transform propEffectParent;
    public Transform effectFlyToAnchor;
    public TweenRotation shakeTween;
    public LocalizationLabel propNameLabel;
    public EgoPlayTween propNameTween;

    public RectTransform pageBtnRect;
    public Button pagePreviousBtn;
    public Button pageNextBtn;
    
    public float propItemWidth = 40f; // 每个道具的基础宽度.
    public float widthExtra = 40f; // 每个道具之外的额外宽度.
    /// <summary>
    /// Added per axis unit on each OnMoveHandle call while dragging; with the default 4, a full
    /// right push moves the dragged prop 4 units per call.
    /// </summary>
    public float moveSpeed = 4f;

    /// <summary>
    /// When the current scene is in this list, OnClickBagBtn ignores the click.
    /// </summary>
    [SceneName]
    public string[] notClickScene;
    
    // 当前已经被选中的那个道具.
    private BagPropItem oldSelectItem;
    /// <summary>
    /// Only ShowBag changes it, and it flips before the tween plays, so the rest of the class
    /// treats the bag as open or closed as soon as a request is accepted.
    /// </summary>
    private bool isBagShow;
    private BagPropItem dragBagItem;
    private bool isPropNameShow;
    /// <summary>
    /// Navigation hover captured when the bag opens and handed back when it closes, so the scene's
    /// selection survives a visit to the bag.
    /// </summary>
    private EgoNavigationItem m_curNavItem;
    /// <summary>
    /// Raised by ShowBag when the tween starts and cleared only in BagTweenComplete; while set,
    /// further show or hide requests are dropped rather than queued.
    /// </summary>
    private bool isBagTweenPlaying;
    // 获取道具时的特效池.
    PrineBex.GameObjectPool collectEffectPool;
    // 背包道具池.
    PrineBex.GameObjectPool bagPropItemPool;
    
    /// <summary> 每页最多的道具数，-1表示无限制. </summary>
    public int maxPagePropCount = -1;
    /// <summary>
    /// Zero-based page index; it is reset to 0 on every open and only matters when maxPagePropCount
    /// is positive.
    /// </summary>
    int _currentPage;

    #region property

    /// <summary>
    /// 全局Bag控制器.
    /// </summary>
    public static BagControl Instance => instance;
    
    /// <summary>
    /// 是否在展示Bag.
    /// </summary>
    public bool IsBagShow => isBagShow;
    #endregion

    protected override void OnAwake()
    {
        base.OnAwake();
        instance = this;
        propNameTween.gameObject.SetActive(false);
        EgoTool.CleanChildren(propContainer); // 先清空所有子物体.
        bagTween.gameObject.SetActive(false);
        darkObj.SetActive(false);
        // Built after the container is emptied, so the pool starts without leftover children;
        // GetOrCreatePropItem rebuilds it if it is still null.
        bagPropItemPool = new PrineBex.GameObjectPool(propPrefab, propContainer);
        isBagTweenPlaying = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each listener added here is removed in OnDisable, so a disabled bag ignores these events
        // and button clicks.
        Visitor.GameState.AddListener<bool>("Event_ShowBag", OnBagShowHandle);
        Visitor.GameEvent.AddListener<string, bool>("Event_PropChanged", OnPropChanged);
        Visitor.GameEvent.AddListener<string, Vector3, Prop.PropType>("Event_JustCollectProp", OnCollectPropHandle);
        Visitor.GameEvent.AddListener<string>("Event_UnlockGame", OnUnlockGameHandle);
        Visitor.GameEvent.AddListener<PillGetEventData>("TryGetPill", OnTryGetPillHandle);
        pageNextBtn.onClick.AddListener(PageNext);
        pagePreviousBtn.onClick.AddListener(PagePrevious);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        pagePreviousBtn.onClick.RemoveListener(PagePrevious);
        pageNextBtn.onClick.RemoveListener(PageNext);
        Visitor.GameState.RemoveListener<bool>("Event_ShowBag", OnBagShowHandle);
        Visitor.GameEvent.RemoveListener<string, bool>("Event_PropChanged", OnPropChanged);
        Visitor.GameEvent.RemoveListener<string, Vector3, Prop.PropType>("Event_JustCollectProp", OnCollectPropHandle);
        Visitor.GameEvent.RemoveListener<string>("Event_UnlockGame", OnUnlockGameHandle);
        Visitor.GameEvent.RemoveListener<PillGetEventData>("TryGetPill", OnTryGetPillHandle);
    }

    void OnTryGetPillHandle(PillGetEventData data)
    {
        Visitor.GameSaveData.GetOnePill(data.pillId);
    }

    void OnUnlockGameHandle(string gameId)
    {
        SetBagClose();
    }

    /// <summary>
    /// Scene props are converted from world space to a UI position before the effect flies to
    /// effectFlyToAnchor; CollectEffectFinish runs when it lands.
    /// </summary>
    void OnCollectPropHandle(string propId, Vector3 fromPos, Prop.PropType propType)
    {
        Vector3 startPos = Vector3.zero;
        if (propType == Prop.PropType.uiProp)
        { 
            startPos = fromPos; // 物体是UI上的物体，直接传入坐标.
        }
        else
        {
            startPos = EgoTool.WorldToUGUIPosition(fromPos);
        }
        
        Vector3 targetPos = effectFlyToAnchor.position;
        GetPropEffect().StartFly(propId, startPos, targetPos, propType, CollectEffectFinish);
    }

    void CollectEffectFinish()
    {
        shakeTween.Replay(true); // 振动.
        
        // 已经打开了背包，我们需要把该道具直接显示.
        if (isBagShow)
        {
            // Refreshes the open bag on the page already shown and re-hovers the previous or first
            // item, so a newly landed prop appears without reopening the bag.
            UpdateProps(_currentPage);

            HoverOldItem();
        }
    }

    #region 特效飞行.
    /// <summary>
    /// 从特效池获取一个飞道具的特效.
    /// </summary>
    /// <returns></returns>
    CollectPropEffect GetPropEffect()
    {
        // The pool is created on first use under ObjectControl.instance.uiEffectParent, so
        // ObjectControl.instance must exist by the first collect.
        if (collectEffectPool == null)
        {
            collectEffectPool = new PrineBex.GameObjectPool(propEffectPrefab, ObjectControl.instance.uiEffectParent);
        }

        return collectEffectPool.Spawn().GetComponent<CollectPropEffect>();
    }
    #endregion

    /// <summary>
    /// 道具消失后的处理.
    /// </summary>
    /// <param name="propId"></param>
    void OnPropChanged(string propId, bool isAdd)
    {
        if (!isBagShow) // 只有在展示的时候才会刷新，不然在每次使用都会刷新.
        {
            return;
        }

        // Additions are not handled here; CollectEffectFinish refreshes the bag once the fly
        // effect lands.
        if (!isAdd)
        {
            // The page steps back when its last prop is gone, as long as earlier pages remain.
            if (maxPagePropCount > 0 && _currentPage > 0 && _currentPage * maxPagePropCount >= Visitor.GameSaveData.CurrentData.collectProps.Count)
            {
                // Example: with 5 per page, on page 2 with 10 props left, 2 * 5 >= 10, so the view
                // moves to page 1.
                _currentPage--;
            }
            UpdateProps(_currentPage);
            HoverOldItem();
        }
    }

    void OnBagShowHandle(bool show)
    {
        ShowBag(show);
    }

    // UI上的挡板（用以关闭背包）使用了该接口.
    public void OnClickBagBtn()
    {
        if (!Visitor.GameState.IsUICanControl)
        {
            return;
        }
        
        if (notClickScene.Contains(Visitor.MonsterLevel.CurrentSceneName))
        {
            return;
        }

        // Opening goes through ObjectControl.DoGameButton rather than ShowBag. Closing goes
        // through CheckClose, which refuses while the selected item is being dragged.
        if (isBagShow)
        {
            CheckClose();
        }
        else
        {
            if (ObjectControl.instance != null)
            {
                ObjectControl.instance.DoGameButton(ButtonType.bag);
            }
        }
    }

    void SetBagClose()
    {
        Visitor.GameState.ShowBag(false);
    }

    public void ShowBagSound(bool show)
    {
    }

    void ShowBag(bool show)
    {
        // A request for the current state, or any request during an open or close tween, returns
        // early and leaves the state untouched.
        if (isBagShow == show)
        {
            return;
        }

        if (isBagTweenPlaying)
        {
            return;
        }

        isBagShow = show;

        if (show)
        {
            Showing();
        }
        else
        {
            Closing();
        }

        ShowBagSound(show);

        // Index 0 is used while shown and index 1 while hidden, so bagBtnSps needs at least two
        // entries.
        bagBtn.sprite = show ? bagBtnSps[0] : bagBtnSps[1];
        isBagTweenPlaying = true;
        bagTween.Play(show);
    }

    #region 鼠标操作
    /// <summary>
    /// 显示道具的名称.
    /// </summary>
    /// <param name="item"></param>
    void ShowPropName(BagPropItem item)
    {
        // Names are shown only while the bag is open, and never for an item being dragged.
        if (!isBagShow)
        {
            return;
        }

        if (item.IsDraging)
        {
            return;
        }
        isPropNameShow = true;
        propNameTween.transform.position = item.transform.position; // 显示的位置是根据动态位置决定的.
        propNameLabel.ChangeLocalization(item.PropId);
        propNameTween.Play(true);
        DelayClose();
    }

    void DelayClose()
    {
        // Auto-closes after 4 seconds. A pending close is cancelled first, so each shown name gets
        // its full 4 seconds.
        CancelInvoke(nameof(ClosePropName));
        Invoke(nameof(ClosePropName), 4f);
    }

    void ClosePropName()
    {
        // The flag makes repeated closes harmless; Closing and drag start both call this whether
        // or not a name is showing.
        if (!isPropNameShow)
        {
            return;
        }

        isPropNameShow = false;
        CancelInvoke(nameof(ClosePropName));
        propNameTween.Play(false);
    }

    #region 展示背包 关闭背包
    /// <summary>
    /// 展示背包时的逻辑.
    /// </summary>
    void Showing()
    {
        // The current hover is saved and cleared before the bag takes input, then restored by
        // Closing.
        m_curNavItem = Visitor.Navigation.CurrentHoverItem;
        Visitor.Navigation.CleanHover();
        Visitor.GameState.StopWalking();
        Visitor.Audio.Sound.Play("GameView_OpenBag");
        
        // Each open starts on page 0, whatever page was shown last time.
        _currentPage = 0;
        UpdateProps(_currentPage);

        EnterFocus();
    }

    /// <summary>
    /// 关闭背包时的逻辑.
    /// </summary>
    void Closing()
    {
        // The name popup and any drag are dropped before hover returns to the scene item saved in
        // Showing.
        ClosePropName();
        StopDrag();
        ExitFocus();
        Visitor.Navigation.SetHover(m_curNavItem);
        Visitor.Audio.Sound.Play("GameView_CloseBag");
    }

    /// <summary>
    /// Bag打开和关闭动画结束之后的动画处理.
    /// </summary>
    public void BagTweenComplete()
    {
        // Selection is restored only after the opening tween finishes. After closing, the flag is
        // simply cleared so the next request is accepted.
        if (isBagShow)
        {
            HoverOldItem(); // 显示道具之后立即选中某个道具.
        }
        isBagTweenPlaying = false;
    }

    /// <summary>
    /// 展示旧的道具.
    /// 1. 旧的选中的道具
    /// 2. 没有选中道具则选中第一个道具.
    /// 3. 没有道具则 什么都不做.
    /// </summary>
    void HoverOldItem()
    {
        // oldSelectItem can outlive a refresh, because UpdateProps despawns every item and spawns
        // again from the pool. IsShow decides whether that reference is still usable; otherwise
        // the first active item is hovered, and nothing happens when the bag is empty.
        if (oldSelectItem != null && oldSelectItem.IsShow)
        {
            HoverItem(oldSelectItem);
            return; // 选中旧的生成的道具.
        }

        if (bagPropItemPool.ActiveCount > 0)
        {
            GameObject first = bagPropItemPool.ActiveObjects[0];
            HoverItem(first.GetComponent<BagPropItem>());
        }
    }
    #endregion
    
    /// <summary>
    /// 更新道具显示. 道具的列表调整也是在这个地方调整.
    /// </summary>
    void UpdateProps(int pageIndex)
    {
        // All items go back to the pool first, so every refresh rebuilds the page from save data.
        bagPropItemPool.DespawnAllActiveObjects();

        List<string> collectProps = Visitor.GameSaveData.CurrentData.collectProps;
        
        int startIndex, count;
        // A non-positive maxPagePropCount shows every prop on one page. Example with 5 per page
        // and 12 props: page 2 gives startIndex 10 and count Min(5, 2) = 2. A page past the end
        // gives a negative count and shows nothing.
        if (maxPagePropCount <= 0)
        {
            startIndex = 0;
            count = collectProps.Count;
        }
        else
        {
            startIndex = pageIndex * maxPagePropCount;
            count = Mathf.Min(maxPagePropCount, collectProps.Count - startIndex);
        }
        for (int i = 0; i < count; i++)
        {
            int originalIndex = startIndex + i;
            // Items are keyed and named by their slot on the page, not by their index in
            // collectProps.
            var item = GetOrCreatePropItem(i);
            if (item != null)
            {
                item.ChangeProp(collectProps[originalIndex], dragParent);
                // Handlers are set on every spawn, so a pooled item always reports back to this
                // controller, whatever slot it held before.
                item.selectHandle = SelectedPropHandle;
                item.clickHandle = ClickPropHandle;
                item.dragStartHandle = PropDragStartHandle;
                item.dragEndHandle = PropDragEndHandle;
            }
        }

        UpdateKeyNav(count);

        // Page buttons appear only when paging is on and the props do not fit on one page.
        // Example: 2 items with propItemWidth 40, widthExtra 40 and page buttons shown give a
        // width of 2 * 40 + 40 + the button width.
        bool hasPageBtn = maxPagePropCount > 0 && collectProps.Count > maxPagePropCount;
        float backWidth = count * propItemWidth + widthExtra + (hasPageBtn ? pageBtnRect.rect.width : 0f);
        pageBtnRect.gameObject.SetActive(hasPageBtn);
        bgText.rectTransform.sizeDelta = new Vector2(backWidth, bgText.rectTransform.sizeDelta.y);

        // The slide tween starts 20 units beyond the bar's width, so the hidden position follows
        // the current content width.
        float offScreenWidth = backWidth + 20;
        var from = bagTweenPos.from;
        from.x = offScreenWidth;
        bagTweenPos.from = from;
    }

    private void PageNext()
    {
        List<string> collectProps = Visitor.GameSaveData.CurrentData.collectProps;
        if (maxPagePropCount <= 0)
        {
            return;
        }
        
        // Wraps to page 0 when the next page would start at or past the end. With 5 per page and
        // 12 props, page 2 gives 15 >= 12, so the view returns to page 0.
        int nextIndex = (_currentPage + 1) * maxPagePropCount;
        _currentPage = nextIndex >= collectProps.Count ? 0 : _currentPage + 1;
        UpdateProps(_currentPage);
    }

    private void PagePrevious()
    {
        List<string> collectProps = Visitor.GameSaveData.CurrentData.collectProps;
        if (maxPagePropCount <= 0)
        {
            return;
        }
        // The page count is a ceiling division, kept at least 1 for an empty list: 12 props at 5
        // per page give (12 + 4) / 5 = 3 pages.
        _currentPage = EgoMath.RepeatIndex(_currentPage - 1, Mathf.Max(1, (collectProps.Count + maxPagePropCount - 1) / maxPagePropCount));
        UpdateProps(_currentPage);
    }
    
    /// <summary>
    /// 选中的某个道具.
    /// </summary>
    /// <param name="item"></param>
    void HoverItem(BagPropItem item)
    {
        // On mobile no item is hovered, so names appear there only through the selection and click
        // handlers.
        if (Config.IsMobilePlatform)
        {
            return;
        }

        if (item != null && item.IsShow)
        {
            item.HoverThis();
            ShowPropName(item);
        }
    }
    #endregion

    #region 键盘操作

    /// <summary>
    /// Links each active item to its neighbours in the pool's ActiveObjects order. The first item
    /// has no left neighbour and the last has no right one. max must not exceed the active count.
    /// </summary>
    void UpdateKeyNav(int max)
    {
        var activeObjects = bagPropItemPool.ActiveObjects;
        for (int i = 0; i < max; i++)
        {
            BagPropItem left = i > 0 ? activeObjects[i - 1].GetComponent<BagPropItem>() : null;
            BagPropItem right = i + 1 < max ? activeObjects[i + 1].GetComponent<BagPropItem>() : null;
            var item = activeObjects[i].GetComponent<BagPropItem>();
            item.SetKeyNav(left, right);
        }
    }
    #endregion

    /// <summary>
    /// 选中了某个道具.
    /// </summary>
    /// <param name="item"></param>
    void SelectedPropHandle(BagPropItem item)
    {
        // The remembered selection is what HoverOldItem, confirm-to-drag and CheckClose act on.
        oldSelectItem = item;
        ShowPropName(item);
    }
    
    /// <summary>
    /// 点击了某个道具.
    /// </summary>
    /// <param name="item"></param>
    void ClickPropHandle(BagPropItem item)
    {
        ShowPropName(item);
    }

    #region 玩家控制

    protected override void OnMoveHandle(float hAxis, float vAxis)
    {
        base.OnMoveHandle(hAxis, vAxis);
        // Zero input is ignored. Otherwise the dragged prop moves by axis times moveSpeed and is
        // clamped to the drag area before the move is applied.
        if (hAxis == 0 && vAxis == 0)
        {
            return;
        }

        if (dragBagItem != null && dragBagItem.IsDraging)
        {
            Vector3 curPos = dragBagItem.CurrentDragPos;
            curPos.x += hAxis * moveSpeed;
            curPos.y += vAxis * moveSpeed;
            CheckOutSize(ref curPos);
            dragBagItem.DragMove(curPos);
        }
    }

    protected override void OnButtonHandle(ButtonType type)
    {
        base.OnButtonHandle(type);
        switch (type)
        {
            case ButtonType.confirm:
                // Confirm stops an active drag, or starts dragging the selected item when nothing
                // is being dragged. With dragBagItem set but not dragging, it does nothing.
                if (dragBagItem != null)
                {
                    if (dragBagItem.IsDraging) // 处于拖拽阶段，停止拖拽.
                    {
                        StopDrag();
                    }
                }
                else
                {
                    if (oldSelectItem != null && oldSelectItem.IsShow && !oldSelectItem.IsDraging)
                    {
                        StartDrag(oldSelectItem);
                    }
                }

                break;
            case ButtonType.back:
                if (dragBagItem != null)
                {
                    if (dragBagItem.IsDraging) // 处于拖拽阶段，停止拖拽.
                    {
                        StopDrag();
                    }
                }
                else // 其他都当作退出.
                {
                    CheckClose();
                }

                break;
            case ButtonType.bag:
            case ButtonType.photo:
            {
                CheckClose();
                break;
            }
            // Buttons the bag does not handle are forwarded to ObjectControl when it exists.
            default:
                if (ObjectControl.instance != null)
                {
                    ObjectControl.instance.DoGameButton(type);
                }
                break;
        }
    }


    /// <summary>
    /// 检查关闭背包.
    /// </summary>
    void CheckClose()
    {
        // Closing is refused while the selected item is being dragged; with no selection, the bag
        // always closes.
        if (oldSelectItem != null)
        {
            if (!oldSelectItem.IsDraging)
            {
                SetBagClose();
            }
        }
        else
        {
            SetBagClose();
        }
    }

    /// <summary>
    /// 开始拖拽.
    /// </summary>
    /// <param name="item"></param>
    void StartDrag(BagPropItem item)
    {
        // Any earlier drag is stopped first, so at most one item is dragged at a time.
        StopDrag();
        dragBagItem = item;
        dragBagItem.StartDrag();
    }

    /// <summary>
    /// 停止拖拽.
    /// </summary>
    void StopDrag()
    {
        if (dragBagItem != null)
        {
            if (dragBagItem.IsDraging)
            {
                dragBagItem.StopDrag();
            }

            // Cleared even when the item had already stopped dragging, so OnButtonHandle treats
            // the bag as idle again.
            dragBagItem = null;
        }
    }

    /// <summary>
    /// 检查超出边框.
    /// </summary>
    /// <param name="curPos"></param>
    void CheckOutSize(ref Vector3 curPos)
    {
        // 最上面和最左边.
        float minX = leftTop.localPosition.x;
        float maxX = rightBottom.localPosition.x;
        float maxY = leftTop.localPosition.y;
        float minY = rightBottom.localPosition.y;
        
        curPos.x = Mathf.Clamp(curPos.x, minX, maxX);
        curPos.y = Mathf.Clamp(curPos.y, minY, maxY);
    }
    #endregion

    // 监听道具拖拽相关事件.
    void PropDragStartHandle(BagPropItem item)
    {
        ClosePropName();
        // Keyboard navigation is off during a drag so that axis input does not move the hover;
        // PropDragEndHandle turns it back on and re-hovers an item.
        SetKeyNavEnable(false);
    }

    /// <summary>
    /// 道具拖拽结束后的处理.
    /// </summary>
    /// <param name="item"></param>
    void PropDragEndHandle(BagPropItem item)
    {
        SetKeyNavEnable(true);
        HoverOldItem();
    }

    /// <summary>
    /// 设置键盘导航是否可用.
    /// </summary>
    /// <param name="enable"></param>
    void SetKeyNavEnable(bool enable)
    {
        var childList = bagPropItemPool.ActiveObjects;
        foreach (GameObject child in childList)
        {
            BagPropItem item = child.GetComponent<BagPropItem>();
            item.SetKeyNavEnable(enable);
        }
    }
    
    private BagPropItem GetOrCreatePropItem(int i)
    {
        if (bagPropItemPool == null)
        {
            bagPropItemPool = new PrineBex.GameObjectPool(propPrefab, propContainer);
        }
        GameObject item = bagPropItemPool.Spawn(i.ToString());
        item.name = i.ToString();
        item.transform.localPosition = Vector3.zero;
        return item.GetComponent<BagPropItem>();
    }
    
    #region 轴移动
    protected override void OnAxisPressHandle(bool left, bool right, bool up, bool down)
    {
        base.OnAxisPressHandle(left, right, up, down);
        // With an empty bag, any axis press closes it instead of navigating.
        if (bagPropItemPool.ActiveCount == 0)
        {
            CheckClose();
            return;
        }

        // Only left and right move the hover, and only when navigation already has a hovered item;
        // left wins if both are pressed.
        if (Visitor.Navigation.CurrentHoverItem != null)
        {
            if (left)
            {
                Visitor.Navigation.MoveLeft();
            }
            else if (right)
            {
                Visitor.Navigation.MoveRight();
            }
        }
    }
    #endregion
}
