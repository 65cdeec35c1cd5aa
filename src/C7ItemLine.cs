/*
 * A line between two nodes that fades out when a passed move leaves either of its ends, and comes
 * back at full alpha on Recover.
 */
using System;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

public class C7ItemLine : BaseObject
{
    [SerializeReference] public SpriteRenderer renderer;

    public int leftIndex = -1;
    public int rightIndex = -1;
    public float fadeOutDuration = 1f;

    private Tweener _tweener;

    public void Recover()
    {
        try
        {
            _tweener?.Kill();
            renderer.SetAlpha(1);
        }
        catch (Exception e)
        {
            // Failures here are logged instead of thrown, so the game's reset loop goes on to the
            // remaining lines.
            DebugLogger.LogError(nameof(C7ItemLine), $"{e}", this);
        }
    }

    public void OnMoveVerificationPassed(int fromNode)
    {
        if (fromNode != leftIndex && fromNode != rightIndex) return;
        FadeOut();
    }

    private void FadeOut()
    {
        _tweener?.Kill();
        _tweener = renderer.DOFade(0, fadeOutDuration);
    }
}
