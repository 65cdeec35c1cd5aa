/*
 * Shows a settings window whose visible tab is chosen by the UIType in Param, with open and close
 * sequences built from indexed skeleton animations and an alpha tween. The close button and the
 * back action share one close path, which waits on the busy flag until the open sequence has
 * finished. The window is a singleton loaded from a resource path and opened with a falling
 * motion.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettingWindow : EgoUIWindow
{
    public class Param : IUIParam
    {
        public UIType uiType;
    }

    public enum UIType
    {
        None = 0,
        Achievement,
        Credit,
        Setting,
    }
    
    public SkAnimData animData;

    public Button closeBtn;

    public List<GameObject> tabItems;
    
    public TweenAlpha openTween;

    private Param _param;

    /// <summary>
    /// Set while the open or close animation plays. This blocks closing mid-open and a second
    /// close. It is cleared once the window has closed.
    /// </summary>
    private bool _isBusy;
    
    protected override void OnAwake()
    {
        base.OnAwake();
        closeBtn.onClick.AddListener(OnCloseBtn);
    }

    protected override void OnShowing(IUIParam param = null)
    {
        base.OnShowing(param);
        // Init runs only when a parameter is given, so showing without one leaves the tabs and
        // animations as they were.
        if (param != null)
        {
            _param = param as Param;
            Init();
        }
    }

    protected override void OnBack()
    {
        PlayCloseAnim();
    }

    private void OnCloseBtn()
    {
        PlayCloseAnim();
    }

    private void Init()
    {
        _isBusy = true;
        openTween.SetupToBeginning();
        animData.Controller.PlayAnimation(animData.GetAnim(0), true);
        // Animation 1 plays once; its completion starts animation 2 looping and the fade-in, and
        // only then frees the window for closing.
        animData.Controller.PlayAnimation(animData.GetAnim(1), false,
            () =>
            {
                animData.Controller.PlayAnimation(animData.GetAnim(2), true);
                openTween.Replay(true);
                _isBusy = false;
            });

        var index = 0;
        foreach (var item in tabItems)
        {
            // Tab i is active when uiType equals i + 1, so the list order must be Achievement,
            // Credit, Setting; None shows no tab.
            var isTure = (int)_param.uiType == index + 1;
            item.SetActive(isTure);
            index++;
        }
    }

    private void PlayCloseAnim()
    {
        if (_isBusy) return;
        _isBusy = true;
        openTween.Replay(false);
        Visitor.Audio.Sound.Play("GameView_CloseScroll", false, null);
        animData.Controller.PlayAnimation(animData.GetAnim(3), false,
            () =>
            {
                animData.Controller.PlayAnimation(animData.GetAnim(4), true);
                // Close is called from the animation callback, so the window stays on screen until
                // animation 3 ends.
                Close(false);
                _isBusy = false;
            });
    }
    
    public static EgoWindow Instance => Visitor.Logic.Singleton<EgoWindow>("UI/SettingWindow", false, null);

    public static void Show(Param param)
    {
        Visitor.Window.Open(Instance, new FallUIMotion(0.5f), param);
    }
}
