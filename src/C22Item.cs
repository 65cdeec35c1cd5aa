/*
 * A piece on the honeycomb board that, when clicked, moves one cell in its current direction,
 * finding cells through the static tryGetPathByIndexFunc that C22MiniGame supplies. A piece in the
 * way is pushed on in the same direction if its color differs, or absorbed if it matches, which
 * adds its level to the mover. Entering a path that has its own direction turns the piece to face
 * it, and after a merge animation the parent is asked to check for unlock.
 */
using PrineBex;
using System;
using Clover;
using UnityEngine;

public class C22Item : BaseObject
{
    #region 参数

    /// <summary>
    /// 是否是红色
    /// </summary>
    public bool IsRedItem;

    /// <summary>
    /// 默认方向
    /// </summary>
    public C22HoneycombDirection DefaultDirection;

    public Vector2 DefaultIndex;
    public TweenPosition moveTweenPosition;
    public TweenScale beMergedTweenScale;

    public TweenPosition cannotMoveTweenPosition;
    public TweenRotation directionTweenRotation;
    public EgoPlayTween itemLevelTween;
    #endregion

    #region 属性

    /// <summary>
    /// Grid position on the path list; updated only after a successful move.
    /// </summary>
    public EgoPoint2 CurrentIndex { get; private set; }

    public C22HoneycombDirection CurrentDirection { get; private set; }

    public bool IsBeMerged { get; private set; }
    public int Level { get; private set; }

    #endregion

    #region 静态功能

    public static Func<Vector2, C22Path> tryGetPathByIndexFunc;
    public static Action<C22Item> onMoveFinishedAction;

    #endregion

    #region 方法

    public void Recover()
    {
        // Level returns to 1 and merge visuals reset before the piece goes back to its start path
        // without animation.
        MergeRecover();

        SetMoveDirection(DefaultDirection, false);
        MoveToPath(DefaultIndex, C22HoneycombDirection.None, false);
    }

    public void OnClick()
    {
        // An ancestor's OnItemClick, here C22MiniGame, moves the item in its current direction.
        SendMessageUpwards("OnItemClick", this, SendMessageOptions.DontRequireReceiver);
    }

    public bool MoveByDirection(C22HoneycombDirection direction, bool useEffect)
    {
        // Merged pieces and pieces above level 1 cannot move; CanMove plays the blocked shake
        // itself.
        if (!CanMove()) return false;
        if (tryGetPathByIndexFunc == null) return false;

        // E.g. from (2, 3) heading RightUp the target is (2, 3) + (1, -1) = (3, 2).
        return MoveToPath((Vector2)CurrentIndex + C22HoneycombUtils.GetMoveOffset(direction), direction, useEffect);
    }

    public bool MoveToPath(Vector2 endPathIndex, C22HoneycombDirection direction, bool useEffect)
    {
        var endPath = tryGetPathByIndexFunc(endPathIndex);
        // No path at the target, such as off the board or a cell the mask left out, fails without
        // the shake.
        if (!endPath) return false;

        if (endPath.inItem)
        {
            //目标位置上是否是自己
            var inItemCache = endPath.inItem;
            if (IsRedItem == inItemCache.IsRedItem)
            {
                // The mover takes the other's level and the other becomes merged at level 0; it
                // stays on the path until MoveIn below replaces it as inItem.
                Merge(inItemCache);
                inItemCache.BeMerged();
                // The level display starts when the move tween ends.
                moveTweenPosition.AddOnFinished(OnMoveFinishedBeMerge);
            }
            else
            {
                // Pushing is recursive: the blocking piece tries the same direction, which may
                // push or merge a further piece; if any link fails, this piece shakes and stays.
                if (!inItemCache.CanMove() || !inItemCache.MoveByDirection(direction, useEffect))
                {
                    cannotMoveTweenPosition.Replay();
                    return false;
                }
            }
        }

        // Leave the old path before entering the new one; MoveOut clears the old path only if it
        // still holds this piece.
        tryGetPathByIndexFunc((Vector2)CurrentIndex)?.MoveOut(this);
        endPath.MoveIn(this);

        MoveToPosition(endPath.GetPathPosition(), useEffect);

        // Updated last, because the old path lookup above still needs the previous index.
        CurrentIndex = (EgoPoint2)endPathIndex;
        return true;
    }

    private bool CanMove()
    {
        // Only an unmerged level 1 piece can move; any refusal plays the blocked shake.
        if (!IsBeMerged && Level == 1) return true;
        cannotMoveTweenPosition.Replay();
        return false;
    }

    private void MoveToPosition(Vector3 endPosition, bool useEffect)
    {
        if (useEffect)
        {
            Visitor.Audio.Sound.Play("C22_MiniGameEffect");

            // Moved to the end of its parent's children before tweening.
            transform.SetAsLastSibling();
            moveTweenPosition.from = transform.localPosition;
            moveTweenPosition.to = endPosition;
            moveTweenPosition.Replay();
            // OnMoveFinished then notifies onMoveFinishedAction and removes itself.
            moveTweenPosition.AddOnFinished(OnMoveFinished);
        }
        else
        {
            transform.localPosition = endPosition;
        }
    }

    private void OnMoveFinished()
    {
        moveTweenPosition.RemoveOnFinished(OnMoveFinished);

        onMoveFinishedAction?.Invoke(this);
    }

    public void SetMoveDirection(C22HoneycombDirection direction, bool useEffect)
    {
        CurrentDirection = direction;
        // Each direction step is 60 degrees about z, e.g. a direction with value 2 gives 120.
        var endRotation = new Vector3(0, 0, (int)direction * 60);
        if (useEffect)
        {
            directionTweenRotation.from = directionTweenRotation.transform.localRotation.eulerAngles;
            directionTweenRotation.to = endRotation;
            directionTweenRotation.Replay();
            directionTweenRotation.AddOnFinished(OnRotationFinished);
        }
        else
        {
            // Without effect the rotation is set at once and no tween runs.
            directionTweenRotation.transform.localRotation = Quaternion.Euler(endRotation);
        }
    }

    private void OnRotationFinished()
    {
        directionTweenRotation.RemoveOnFinished(OnRotationFinished);
    }

    private void Merge(C22Item other)
    {
        // Levels add up, e.g. a level 1 piece absorbing a level 2 piece becomes level 3.
        Level += other.Level;
    }

    private void BeMerged()
    {
        IsBeMerged = true;
        Level = 0;
        beMergedTweenScale.Replay();
    }

    private void OnMoveFinishedBeMerge()
    {
        moveTweenPosition.RemoveOnFinished(OnMoveFinishedBeMerge);
        var tweeners = itemLevelTween.GetTweeners();
        for (int i = 0; i < tweeners.Length; i++)
        {
            var target = tweeners[i];
            // Tweener i joins group 1 when i + 1 < Level, else group 0; e.g. Level 3 puts tweeners
            // 0 and 1 in group 1.
            target.tweenGroup = i + 1 < Level ? 1 : 0;
        }

        itemLevelTween.AddOnFinished(OnMergedFinished);
        itemLevelTween.PlayForward();
    }

    private void MergeRecover()
    {
        Level = 1;
        IsBeMerged = false;
        beMergedTweenScale.ResetToBeginning();
        foreach (var target in itemLevelTween.GetTweeners())
        {
            target.ResetToBeginning();
            // Scale zero hides every level marker until a merge plays them again.
            target.transform.localScale = Vector3.zero;
        }
    }

    private void OnMergedFinished()
    {
        itemLevelTween.RemoveOnFinished(OnMergedFinished);
        // Handled by TryUnLock on an ancestor such as C22MiniGame.
        SendMessageUpwards("TryUnLock", SendMessageOptions.DontRequireReceiver);
    }

    #endregion
}
