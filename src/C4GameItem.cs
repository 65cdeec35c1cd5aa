/*
 * A coloured puzzle piece on a grid. Clicking it asks a parent to Move it, and MoveTo either snaps
 * it into place or tweens it there, after which the parent is asked to CheckRight. Its grid cell
 * is held in CurrentIndex and counts as correct when the column matches answerIndex. While
 * tweening it is drawn at topOrder, and it returns to its original sorting order when the move
 * finishes.
 */
using UnityEngine;

public class C4GameItem : BaseObject
{
    public EgoTweener scaleTween;
    public TweenPosition moveTween;
    public SpriteRenderer iconRender;
    public Sprite[] icons;

    public ItemColor itemColor;
    public ShakeItem shakeItem;

    public ClickArea clickArea;

    /// <summary>
    /// 属性 正确的index
    /// </summary>
    public int answerIndex;

    int originalOrder;
    public int topOrder = 5;

    /// <summary>
    /// 属性 当前index
    /// </summary>
    public EgoPoint2 CurrentIndex
    {
        get; set;
    }
    public bool IsRight()
    {
        return answerIndex == CurrentIndex.IntX;
    }
    protected override void OnAwake()
    {
        base.OnAwake();
        // Captured once so that both the snap and the end of a tween restore the order set in the
        // scene.
        originalOrder = iconRender.sortingOrder;
        clickArea.clickHandles.AddListener(OnClickItem);
        moveTween.SetOnFinished(OnMoveFinish);
    }
    private void OnMoveFinish()
    {
        SetOrder(originalOrder);
        SendMessageUpwards("CheckRight", this, SendMessageOptions.DontRequireReceiver);
    }
    void OnClickItem()
    {
        SendMessageUpwards("Move", this, SendMessageOptions.DontRequireReceiver);
    }
    public void Init(ItemColor color, int answer)
    {
        itemColor = color;
        answerIndex = answer;
        UpdateState();
    }
    void UpdateState()
    {
        // Green uses icons[0]; Red and None both use icons[1].
        iconRender.sprite = itemColor == ItemColor.Green ? icons[0] : icons[1];      
    }
    public void MoveTo(EgoPoint2 index, Vector3 to, bool useTween = false,bool isJump = false)
    {
        CurrentIndex = index;
        if (useTween)
        {
            Visitor.Audio.Sound.Play("C4_MiniGameEffect", false, null);
            moveTween.from = transform.localPosition;
            moveTween.to = to;
            moveTween.Replay();        
            // Raised so the moving piece draws over the pieces it passes or jumps.
            SetOrder(topOrder);
            if (isJump)
            {
                scaleTween.Replay();
            }
        }
        else
        {
            transform.localPosition = to;
            SetOrder(originalOrder);
        }

    }
    void SetOrder(int order)
    {
        iconRender.sortingOrder = order;
    }
    public void PlayCanNotMoveEffect()
    {
        shakeItem.Play();
    }
    public void Unlock()
    {
        clickArea.gameObject.SetActive(false);
    }
    public enum ItemColor
    {
        None,
        Green = 1,
        Red = 2,

    };
}
