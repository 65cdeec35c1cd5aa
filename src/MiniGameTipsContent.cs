/*
 * Runs a single tip panel as a small state machine driven by one tween player: closed, opening,
 * opened, closing. DisplayTips toggles it; clicking while opened closes it. Each finish handler is
 * added before its tween plays and removed when it fires, so one handler runs per transition. The
 * text appears only after the open tween finishes and is cleared before the close tween starts.
 */
using UnityEngine;
using DG.Tweening;

public class MiniGameTipsContent : BaseObject
{
    private string _tipsId;
    private string _content;
    private float _duration;

    private bool _isOpened = false;
    private bool _isOpening = false;
    private bool _isClosing = false;

    public float individualCharWidth;
    public float maxWidth;
    public LocalizationLabel tipsLabel;
    public EgoPlayTween tipsEffectPlay;
    public TweenWidth tweenTextWidth;
    public MiniGameTipsTweenFrame tweenFrameWidth;
    public TweenPosition tweenRightHandPos;

    public void DisplayTips(string tipsId, float duration)
    {
        // These values are stored even when the request is ignored below, so a newer duration
        // still applies when an open already in progress finishes.
        _tipsId = tipsId;
        _duration = duration;

        if (_isOpening)
        {
            return;
        }
        if (_isClosing)
        {
            // An interrupted close is treated as done at once, which marks the panel closed, so
            // the call below goes on to OpenTips.
            StopClose();
        }
        if (_isOpened)
        {
            CloseTips();
        }
        else
        {
            OpenTips();
        }
    }

    private void OpenTips()
    {
        _isOpening = true;
        tipsEffectPlay.AddOnFinished(OpenTipsFinish);

        _content = Visitor.Localization.GetLocalization(_tipsId);
        // Width grows with character count and is capped at maxWidth. With 30 characters at 8
        // units each, 240 becomes 200 when maxWidth is 200.
        float width = _content.Length * individualCharWidth;
        width = width > maxWidth ? maxWidth : width;

        tweenTextWidth.to = width;
        // The frame and right hand are placed one unit beyond the text width.
        tweenFrameWidth.to = width + 1;
        tweenRightHandPos.to.x = width + 1;
        tipsEffectPlay.PlayForward();
    }

    private void OpenTipsFinish()
    {
        _isOpening = false;
        _isOpened = true;
        tipsEffectPlay.RemoveOnFinished(OpenTipsFinish);

        tipsLabel.ChangeText(_content);

        // A duration of zero or less leaves the tip open until it is toggled again.
        if (_duration > 0)
        {
            string function = "CloseTips";
            CancelInvoke(function);
            Invoke(function, _duration);
        }
    }

    private void CloseTips()
    {
        // Cancels any pending timed close, so a manual close is not followed by a second one.
        CancelInvoke("CloseTips");

        _isClosing = true;
        tipsEffectPlay.AddOnFinished(CloseTipsFinish);

        tipsLabel.ChangeText(null);
        tipsEffectPlay.PlayReverse();
    }

    private void CloseTipsFinish()
    {
        _isClosing = false;
        _isOpened = false;
        tipsEffectPlay.RemoveOnFinished(CloseTipsFinish);
    }

    private void StopClose()
    {
        CloseTipsFinish();
    }
}
