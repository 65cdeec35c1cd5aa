/*
 * Holds the visual parts of one C19 cell and keeps three flags (completed, head, line) that decide
 * which sprites show. SetCompleted re-runs SetHeadView and SetLineView with the stored flags, so
 * the sprites follow the new completed state. Tinting goes through the static getColorFunc, which
 * the enabled C19MiniGame supplies; SetColor does nothing while it is unset.
 */
using UnityEngine;
using System;

public class C19Item : BaseObject
{
    #region param
    public Transform view;

    public SpriteRenderer normalHead;
    public SpriteRenderer normalLine;
    public SpriteRenderer completedHead;
    public SpriteRenderer completedLine;
    public SpriteRenderer numberRenderer;
    public SpriteRenderer[] renderers;
    public Sprite[] numberSprites;
    #endregion

    #region property
    public bool IsCompleted { get; private set; }
    public bool IsHead { get; private set; }
    public bool ShowLine { get; private set; }
    public int Number { get; private set; }
    public float Angle { get; private set; }
    #endregion

    #region common methods
    public void SetCompleted(bool isCompleted)
    {
        IsCompleted = isCompleted;

        // Re-applying the cached IsHead and ShowLine swaps normal sprites for completed ones
        // without changing which parts are visible.
        SetHeadView(IsHead);
        SetLineView(ShowLine);
    }

    public void SetColor(C19MiniGame.ColorType type)
    {
        if (getColorFunc == null) return;

        var color = getColorFunc.Invoke(type);
        foreach (var target in renderers)
        {
            target.color = color;
        }
    }

    public void SetNumber(int number)
    {
        Number = number;
        // number must be a valid index into numberSprites, or the array access throws.
        numberRenderer.sprite = numberSprites[number];
    }

    public void SetHeadView(bool isHead)
    {
        IsHead = isHead;
        normalHead.enabled = !IsCompleted && IsHead;
        // A completed cell shows its completed head even when IsHead is false, while the number
        // sprite follows IsHead alone.
        completedHead.enabled = IsCompleted;
        numberRenderer.enabled = IsHead;
    }

    public void SetLineView(bool showLine)
    {
        ShowLine = showLine;
        normalLine.enabled = !IsCompleted && ShowLine;
        completedLine.enabled = IsCompleted && ShowLine;
    }

    /// <summary>
    /// 设置图片的旋转角度
    /// </summary>
    /// <param name="angle"> 角度是0度、transform.right的夹角 </param>
    public void SetViewAngle(float angle)
    {
        Angle = angle;
        // Only the view transform is rotated, not this object's own transform.
        view.rotation = Quaternion.Euler(0, 0, Angle);
    }
    #endregion
    #region function

    /// <summary>
    /// Static, so every C19Item shares one color source; C19MiniGame adds its GetColor on enable
    /// and removes it on disable.
    /// </summary>
    public static Func<C19MiniGame.ColorType, Color> getColorFunc;

    #endregion
}
