/*
 * Drives a diary book window that pages through the unlocked diary entries stored in save data and
 * lets the player feed unused pills to a bug on the last unlocked page. The current page is saved
 * on every change and restored when the window shows. _runningAnimationCount counts one-shot
 * page-turn and bug clips, and while it is above zero, closing, back, page turns and pill use are
 * refused. IsShowBug is true on the last unlocked page until HasAllPillUsed reports true. It
 * decides the bug clip, the lid state, and whether Next turns the page or plays the shake and
 * hint.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DiaryWindow : EgoUIWindow
{
    public float hintCloseDelay = 2f;
    
    public Button nextPageBtn;
    public Button prePageBtn;
    public Button closeBtn;
    public TMP_Text pageLeftText;
    public TMP_Text pageRightText;
    public EgoPlayTween contentTween;
    public GameObject pageContent;
    
    public SkAnimData bugAnim;

    public SkAnimData pageAnim;
    public SkAnimData hintAnim;
    public SkAnimData lidAnim;
    public List<DiaryPillItem> pillItems = new List<DiaryPillItem>();

    public Graphic pillUseArea;
    public DiaryPillItem redPillItem;

    int _runningAnimationCount;
    /// <summary>
    /// -1 marks that no page is shown yet, so the first OnShowing always restores the saved page.
    /// </summary>
    int _curPage = -1;
    bool _isLidOpen;
    bool _isHintOpen;
    
    /// <summary>
    /// Resolved through Visitor.Logic.Singleton on each access; OnAwake uses it to subscribe to the
    /// pill drag and pill use events.
    /// </summary>
    public static EgoWindow Instance => Visitor.Logic.Singleton<EgoWindow>("UI/DiaryWindow");

    private bool OnAnimationActiveState => _runningAnimationCount > 0;
    
    public int TotalUnlockCount => Visitor.GameSaveData.DiaryUnlockedPagesCount;
    
    private List<string> CurDiaryBookPages => Visitor.GameSaveData.UnlockedDiaryPages;

    bool IsLastUnlockPage => _curPage == TotalUnlockCount - 1;

    bool IsShowBug => IsLastUnlockPage && !Visitor.GameSaveData.HasAllPillUsed();
    
    public const string PillUsing = "PillUsing";
    public const string PillItemDragBegin = "PillItemDragBegin";
    public const string PillItemDragEnd = "PillItemDragEnd";
    
    protected override void OnAwake()
    {
        base.OnAwake();
        nextPageBtn.onClick.AddListener(OnNextPageBtnHandle);
        prePageBtn.onClick.AddListener(OnPrePageBtnHandle);
        closeBtn.onClick.AddListener(OnCloseBtnHandle);
        Instance.AddListener(PillItemDragBegin, OnPillItemDragBeginHandle);
        Instance.AddListener(PillItemDragEnd, OnPillItemDragEndHandle);
        Instance.AddListener<DiaryPillItem, bool>(PillUsing, OnUsePillHandle);
    }
    
    protected override void OnShowing(IUIParam param = null)
    {
        base.OnShowing(param);
        // A page index outside the unlocked range, including the initial -1, is replaced by the
        // saved page without a turn animation.
        if (!IsCurrentPageValid())
        {
            GotoOldViewPage();
        }

        // The lid and bug snap to the state for this page without playing transitions.
        UpdateLid(false);
        UpdateBugAnim(false);
        UpdatePillItem();
    }

    protected override void OnBack()
    {
        if (OnAnimationActiveState)
        {
            return;
        }
        base.OnBack();
    }

    #region Button Event
    void OnNextPageBtnHandle()
    {
        NextPage();
    }

    void OnPrePageBtnHandle()
    {
        PrePage();
    }

    void OnCloseBtnHandle()
    {
        if (OnAnimationActiveState)
        {
            return;
        }
        Close(true);
        Visitor.Audio.Sound.Play("GameView_CloseDiary");
    }
    #endregion

    void UpdatePillItem()
    {
        // When the red pill is unlocked and a pill is unused, one unused pill is shown as the red
        // item, so one fewer regular item is shown. Example: 4 unused with red unlocked shows red
        // plus 3.
        bool redPillUnlock = Visitor.GameSaveData.HasAllPillUnlock() && Visitor.GameSaveData.UnusedPillCount > 0;
        redPillItem.SetActive(redPillUnlock);
        int unUsedPillCount = Visitor.GameSaveData.UnusedPillCount - (redPillUnlock ? 1 : 0);
        for (int i = 0; i < pillItems.Count; i++)
        {
            pillItems[i].SetActive(i < unUsedPillCount);
        }
    }

    void OnUsePillHandle(DiaryPillItem pillItem, bool showTrack)
    {
        if (OnAnimationActiveState)
        {
            return;
        }

        if (!IsShowBug)
        {
            return;
        }
        
        if (Visitor.GameSaveData.UnusedPillCount <= 0)
        {
            return;
        }
        
        // The eat clip starts before UseOnePill, so PlayBugEatPillAnim still sees the count before
        // use when it decides whether this is the last pill.
        PlayBugEatPillAnim(showTrack);
        Visitor.GameSaveData.UseOnePill();
        pillItem.SetActive(false);
    }
    
    void OnPillItemDragBeginHandle()
    {
        // The use area catches pointer input only during a pill drag.
        pillUseArea.raycastTarget = true;
    }
    
    void OnPillItemDragEndHandle()
    {
        pillUseArea.raycastTarget = false;
    }
    
    void PlayBugEatPillAnim(bool showTrack)
    {
        GameSaveData gameSaveData = Visitor.GameSaveData;
        // True when every pill is unlocked and this is the last unused one. The clip comes from
        // showTrack and this flag: both give 6, track alone gives 7, last alone gives 4, and
        // neither gives 5.
        bool lastAbility = gameSaveData.HasAllPillUnlock() && gameSaveData.UnusedPillCount == 1;
        _runningAnimationCount++;
        bugAnim.Controller.PlayAnimation(bugAnim.GetAnim(showTrack ? lastAbility ? 6 : 7 : lastAbility ? 4 : 5), false, () =>
        {
            // On finish the counter drops, the bug goes to its empty clip, and the lid follows
            // IsShowBug, which may now close it.
            _runningAnimationCount--;
            PlayBugEmptyAnim();
            UpdateLid();
        });
    }

    void PlayBugBackAnim()
    {
        _runningAnimationCount++;
        bugAnim.Controller.PlayAnimation(bugAnim.GetAnim(1), false, () =>
        {
            _runningAnimationCount--;
            PlayBugNormal();
        });
    }

    void PlayBugNormal()
    {
        UpdateLid();
        bugAnim.Controller.PlayAnimation(bugAnim.GetAnim(0), true);
    }

    void PlayBugEmptyAnim()
    {
        UpdateLid();
        bugAnim.Controller.PlayAnimation(bugAnim.GetAnim(2), true);
    }

    void PlayBugShakeAnim()
    {
        _runningAnimationCount++;
        bugAnim.Controller.PlayAnimation(bugAnim.GetAnim(3), false, () =>
        {
            _runningAnimationCount--;
            PlayBugNormal();
        });
    }

    void UpdateBugAnim(bool useTween = true)
    {
        if (IsShowBug)
        {
            if (useTween)
            {
                PlayBugBackAnim();
                return;
            }
            PlayBugNormal();
            return;
        }
        PlayBugEmptyAnim();
    }

    void UpdateLid(bool useTween = true)
    {
        if (IsShowBug)
        {
            OpenLid(useTween);
            return;
        }
        CloseLid(useTween);
    }

    void OpenLid(bool useEffect = true)
    {
        // The flag flips before any clip plays, so a second call during the opening clip does
        // nothing. Once open, the lid stops catching raycasts, and CloseLid turns them back on.
        if (_isLidOpen)
        {
            return;
        }
        _isLidOpen = true;
        if (useEffect)
        {
            lidAnim.Controller.PlayAnimation(lidAnim.GetAnim(1), false, OpenFinish);
            return;
        }
        OpenFinish();

        return;
        void OpenFinish()
        {
            lidAnim.Controller.PlayAnimation(lidAnim.GetAnim(2), true);
            lidAnim.SpineTarget.GetComponent<Graphic>().raycastTarget = false;
        }
    }

    void CloseLid(bool useEffect = true)
    {
        if (!_isLidOpen)
        {
            return;
        }
        _isLidOpen = false;
        if (useEffect)
        {
            lidAnim.Controller.PlayAnimation(lidAnim.GetAnim(3), false, CloseFinish);
            return;
        }
        CloseFinish();
        
        return;
        void CloseFinish()
        {
            lidAnim.Controller.PlayAnimation(lidAnim.GetAnim(0), true);
            lidAnim.SpineTarget.GetComponent<Graphic>().raycastTarget = true;
        }
    }
    
    void PlayHintTips()
    {
        // A hint already showing is not restarted. _isHintOpen stays true until the close clip
        // finishes, and CloseHint is scheduled hintCloseDelay seconds after the show clip ends.
        if (_isHintOpen)
        {
            return;
        }
        _isHintOpen = true;
        CancelInvoke(nameof(CloseHint));
        hintAnim.Controller.PlayAnimation(hintAnim.GetAnim(1), false, OnShowHintFinish);
    }

    void OnShowHintFinish()
    {
        hintAnim.Controller.PlayAnimation(hintAnim.GetAnim(2), true);
        Invoke(nameof(CloseHint), hintCloseDelay);
    }

    public void CloseHint()
    {
        hintAnim.Controller.PlayAnimation(hintAnim.GetAnim(3), false, OnClosedFinish);
    }

    void OnClosedFinish()
    {
        _isHintOpen = false;
        hintAnim.Controller.PlayAnimation(hintAnim.GetAnim(0), true);
    }
    
    void GotoOldViewPage()
    {
        int page = Visitor.GameSaveData.DiaryViewPage;
        // A saved page beyond the unlocked count falls back to page 0.
        if (page >= TotalUnlockCount)
        {
            page = 0;
        }
        ChangePage(page, false);
    }

    void PrePage()
    {
        if (OnAnimationActiveState)
        {
            return;
        }
        ChangePage(_curPage - 1);
    }

    void NextPage()
    {
        // On the bug page Next never turns the page; it shakes the bug unless another clip is
        // running, and shows the hint.
        if (IsShowBug)
        {
            if (!OnAnimationActiveState)
            {
                PlayBugShakeAnim();
            }
            PlayHintTips();
            return;
        }
        ChangePage(_curPage + 1);
    }

    void ChangePage(int page, bool useTween = true)
    {
        // An empty unlocked list, a running clip or an out-of-range page each leave _curPage
        // unchanged.
        if (CurDiaryBookPages.Count == 0)
        {
            return;
        }

        if (OnAnimationActiveState)
        {
            return;
        }
        
        if (page < 0)
        {
            return;
        }

        if (page > TotalUnlockCount - 1)
        {
            return;
        }

        // Direction is taken before _curPage changes: going from 3 to 2 turns left, and going from
        // -1 to 0 turns right.
        bool leftTurn = page < _curPage;
        _curPage = page;
        Visitor.GameSaveData.ChangeDiaryViewPage(_curPage);

        if (useTween)
        {
            // Content hides while the turn clip plays; PlayNormalAnim swaps in and shows the new
            // content only after the clip ends.
            ShowContent(false, true);
            _runningAnimationCount++;
            pageAnim.Controller.PlayAnimation(pageAnim.GetAnim(leftTurn ? 1 : 2), false, () =>
            {
                _runningAnimationCount--;
                PlayNormalAnim();
            });
            Visitor.Audio.Sound.Play(leftTurn ? "GameView_DiaryPageTurnLeft" : "GameView_DiaryPageTurnRight");
        }
        else
        {
            PlayNormalAnim();
        }
        
        UpdateBugAnim(useTween);
    }

    void PlayNormalAnim()
    {
        ChangePageContent(_curPage);
        ShowContent(true, true);
        pageAnim.Controller.PlayAnimation(pageAnim.GetAnim(0), true);
    }

    void ShowContent(bool show, bool useTween)
    {
        if (show)
        {
            contentTween.gameObject.SetActive(show);
            if (useTween)
            {
                contentTween.PlayForward();
            }
        }
        else
        {
            // Hiding with a tween only plays the reverse and leaves the object active; hiding
            // without a tween deactivates it.
            if (useTween)
            {
                contentTween.PlayReverse();
            }
            else
            {
                contentTween.gameObject.SetActive(show);
            }
        }
    }

    void ChangePageContent(int page)
    {
        // Entries are 1-based numeric strings naming a child of pageContent: entry 3 shows child 2
        // and hides the rest. int.Parse throws on a non-numeric entry.
        int index = int.Parse(CurDiaryBookPages[page]) - 1;
        for (int i = 0; i < pageContent.transform.childCount; i++)
        {
            pageContent.transform.GetChild(i).gameObject.SetActive(i == index);
        }
        // Each diary page is a spread, so page 0 is numbered 1 and 2, and page 3 is numbered 7 and
        // 8.
        pageLeftText.text = (page * 2 + 1).ToString();
        pageRightText.text = (page * 2 + 2).ToString();
    }

    bool IsCurrentPageValid()
    {
        return _curPage >= 0 && !(_curPage > TotalUnlockCount - 1);
    }
}
