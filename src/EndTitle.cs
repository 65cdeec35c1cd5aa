/*
 * Fades a sprite and/or text component on target in after showTime, holds it for closeDelay, then
 * fades it out again. OnAwake builds one alpha setter delegate that feeds every renderer found on
 * target, so the tween callbacks drive both at once. Each enable restarts the sequence from fully
 * transparent.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using PrineBex.Event;
using PrineBex.Sound;
using PrineBex.Tween;
using TMPro;

public class EndTitle : BaseObject
{
    public UnityEngine.Component target;
    public float tweenDuration = 1;
    public float closeDelay = 3f;


    [Header("属性")]
    public float showTime = 1;

    private Action<float> setAlphaAction;

    protected override void OnAwake()
    {
        base.OnAwake();
        // Both checks can succeed, and then the delegate holds two setters and updates both.
        if (target.TryGetComponent<SpriteRenderer>(out SpriteRenderer spriteRenderer))
        {
            setAlphaAction += (value) => spriteRenderer.SetAlpha(value);
        }
        if (target.TryGetComponent<TMP_Text>(out TMP_Text text))
        {
            setAlphaAction += (value) => text.alpha = value;
        }
        return;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Hides the target right away and drops pending calls from a previous enable, so
        // re-enabling mid-sequence starts cleanly.
        setAlphaAction?.Invoke(0);
        CancelInvoke("HideText");
        CancelInvoke("ShowText");
        Invoke("ShowText", showTime);
    }

    /// <summary>
    /// -----显示---
    /// </summary>
    private void ShowText()
    {
        ShortcutExtensions.TweenTo(0f, gameObject, tweenDuration, 1f, value =>
        {
            setAlphaAction?.Invoke(value);
            // This is rescheduled on every tween update, so HideText fires closeDelay after the
            // last fade-in update.
            CancelInvoke("HideText");
            Invoke("HideText", closeDelay);
        });
    }

    private void HideText()
    {
        ShortcutExtensions.TweenTo(1f, gameObject, tweenDuration, 0f, value => {
            setAlphaAction?.Invoke(value);
        });
    }
}
