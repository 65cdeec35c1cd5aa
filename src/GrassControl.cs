/*
 * Drives the dissolve value of the material on a SpriteRenderer or a UI Image, taking the sprite
 * renderer when both are set. Start sets the value to 0; it can be set straight to 1 or driven by
 * a tween lasting dissolveDuration. With neither component there is no material and every method
 * returns early.
 */
using PrineBex;
using UnityEngine;
using UnityEngine.UI;

public class GrassControl : BaseObject
{
    #region param

    public float dissolveDuration = 1f;
    public SpriteRenderer spriteRenderer;
    public Image image;

    #endregion

    #region data

    [ReadOnly]
    private Material _material;
    #endregion
    #region ego LifeCycle

    protected override void OnStart()
    {
        if (spriteRenderer)
        {
            // Renderer.material hands back an instance for this renderer, so changes do not reach
            // other sprites.
            _material = spriteRenderer.material;
        }
        else if (image)
        {
            // The image's material is shared with other UI, so the image gets a copy of its own.
            _material = image.material = new Material(image.material);
        }
        
        SetToStart();
    }
    #endregion
    #region method

    public void SetToStart()
    {
        if (_material == null) return;
        ChangeDissolveAmount(0);
    }

    public void SetToEnd()
    {
        if (_material == null) return;
        ChangeDissolveAmount(1);
    }

    public void TweenToEnd()
    {
        if (_material == null) return;
        // The tween goes in tween group 1 and passes each value to ChangeDissolveAmount.
        ShortcutExtensions.TweenTo(0f, gameObject, dissolveDuration, 1f, ChangeDissolveAmount).tweenGroup = 1;
    }

    private void ChangeDissolveAmount(float value)
    {
        // 0 is the start look and 1 the end look, as SetToStart and SetToEnd use.
        _material.SetFloat("_DissolvePower", value);
    }
    #endregion
}
