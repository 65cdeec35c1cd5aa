using UnityEngine;

/// <summary>
/// 站在路径格子上的道具，由格子的 MoveIn 移入
/// </summary>
public class C14Item : BaseObject
{
    public C14ItemType itemType;
    public TweenPosition moveTweenPosition;

    public void MoveTo(EgoPoint2 pathIndex, Vector3 position, bool useEffect)
    {
        if (useEffect)
        {
            // Starts from the current position, so an interrupted move continues from where the
            // item is.
            moveTweenPosition.from = transform.localPosition;
            moveTweenPosition.to = position;
            moveTweenPosition.Replay();
        }
        else
        {
            // Without the effect the item jumps at once, and no tween runs.
            transform.localPosition = position;
        }
    }
}
