/*
 * Runs a saveable mini game made of several C19GamePart pieces, of which at most one is in focus
 * at a time. SelectPart focuses a part and turns on the drag collider and the tap-away area; from
 * then on drag begin, move and end are forwarded to that part. UnselectPart reverses this and,
 * once the part's exit finishes, re-enables focus clicks on unfinished parts. When the focused
 * part completes it is unselected, and if no part is left unfinished the unlock tween plays and
 * then UnLock runs. Save data is a JSON list of strings in gameParts order.
 */
using System.Collections.Generic;
using System.Linq;
using PrineBex;
using UnityEngine;
using ObvaLor;

public class C19MiniGame : SavableMiniGame
{
    #region enum

    public enum ColorType
    {
        None,
        /// <summary>
        /// 暂时使用色值表达：“完成”状态表示使用了另一个色值
        /// </summary>
        Red1,
        Red2,
        Blue1,
        Blue2,
        Green1,
        Yellow1,
        Yellow2
    }

    [System.Serializable]
    public class ColorState
    {
        public ColorType type;
        public Color color = Color.white;
    }
    #endregion

    #region param

    public C19GamePart[] gameParts;
    public ClickArea unselectedClick;
    public C19Drag drag;
    public EgoPlayTween unlockEffect;

    public ColorState[] colorStates;

    #endregion

    #region data

    private C19GamePart _currentPart;

    #endregion

    #region ego LifeCycle

    protected override void OnAwake()
    {
        base.OnAwake();

        // A tap on the unselected area leaves the focused part.
        unselectedClick.clickHandles.AddListener(UnselectPart);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        drag.OnDragBeginAction += OnDragBeginHandle;
        drag.OnDragMoveAction += OnDragMoveHandle;
        drag.OnDragEndAction += OnDragEndHandle;
        // Registers GetColor as the color source for every C19Item's SetColor; OnDisable removes
        // it so a disabled game leaves no stale delegate.
        C19Item.getColorFunc += GetColor;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        C19Item.getColorFunc -= GetColor;

        drag.OnDragEndAction -= OnDragEndHandle;
        drag.OnDragMoveAction -= OnDragMoveHandle;
        drag.OnDragBeginAction -= OnDragBeginHandle;
    }

    protected override void OnClosingHandle()
    {
        base.OnClosingHandle();

        // Closing leaves focus without the exit effect.
        UnselectPart(null, false);
    }
    #endregion

    #region save and load

    protected override string SaveKey => "C19MiniGame";
    protected override void OnLoadSaveData(string content)
    {
        // A null parse result becomes an empty list, so every part then loads from an empty
        // string.
        var saveContent = JsonUtil.FromJson<List<string>>(content) ?? new List<string>();

        for (int i = 0; i < gameParts.Length; i++)
        {
            var target = gameParts[i];
            // Parts beyond the saved list, e.g. a fourth part when only three strings were saved,
            // load from an empty string.
            var part = i < saveContent.Count ? saveContent[i] : "";
            target.OnLoadSaveData(part);
            target.VerifyCompleted();
            // Only unfinished parts stay clickable after loading.
            target.SetFocusClick(!target.IsCompleted);
        }
    }

    protected override string GetSaveContent()
    {
        var content = new List<string>();
        foreach (var target in gameParts)
        {
            content.Add(target.GetSaveContent());
        }
        return JsonUtil.ToJson(content);
    }
    #endregion

    #region method

    public void SelectPart(int index)
    {
        // Ignored while another part is focused; the caller must unselect first.
        if (_currentPart != null) return;

        _currentPart = gameParts[index];
        foreach (var target in gameParts)
        {
            // Turns off every focus click, the selected part's included, so no other part can be
            // entered meanwhile.
            target.SetFocusClick(false);
        }
        _currentPart.EnterFocus(null, true);
        unselectedClick.gameObject.SetActive(true);
        // The drag collider is on only while a part is focused; UnselectPart turns it off first.
        drag.GetComponent<Collider2D>().enabled = true;
    }

    private void UnselectPart()
    {
        UnselectPart(null);
    }

    private void UnselectPart(System.Action onFinished, bool useEffect = true)
    {
        // Does nothing, and onFinished never runs, when no part is focused.
        if (!_currentPart) return;

        drag.GetComponent<Collider2D>().enabled = false;
        unselectedClick.gameObject.SetActive(false);
        _currentPart.ExitFocus(() =>
        {
            // Cleared only after the exit effect finishes, so SelectPart keeps refusing until the
            // part has fully left focus.
            _currentPart = null;
            foreach (var target in gameParts)
            {
                target.SetFocusClick(!target.IsCompleted);
            }
            onFinished?.Invoke();
        }, useEffect);
    }

    private Color GetColor(ColorType type)
    {
        foreach (var target in colorStates)
        {
            if (target.type == type)
            {
                return target.color;
            }
        }

        // Types with no entry in colorStates get white.
        return Color.white;
    }
    #endregion

    #region event callback
    public void OnPartCompleted(C19GamePart part)
    {
        // Completion of a part that is not in focus is ignored.
        if (part != _currentPart) return;

        UnselectPart(() =>
        {
            // Unlock starts only once every part's IsCompleted is true.
            if(gameParts.Any(gamePart => !gamePart.IsCompleted))return;

            unlockEffect.AddOnFinished(OnPlayUnlockFinished);
            unlockEffect.PlayForward();
        }, true);
    }

    private void OnDragBeginHandle(Vector3 position)
    {
        if (!_currentPart) return;
        _currentPart.OnDragBeginHandle(position);
    }

    private void OnDragMoveHandle(Vector3 position)
    {
        if (!_currentPart) return;
        _currentPart.OnDragMoveHandle(position);
    }

    private void OnDragEndHandle(Vector3 position)
    {
        if (!_currentPart) return;
        _currentPart.OnDragEndHandle(position);
    }

    private void OnPlayUnlockFinished()
    {
        // The listener is removed before UnLock so a later play of the same tween does not unlock
        // again.
        unlockEffect.RemoveOnFinished(OnPlayUnlockFinished);
        UnLock();
    }
    #endregion
}
