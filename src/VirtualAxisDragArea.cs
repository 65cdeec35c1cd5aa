/*
 * Turns a drag into one of four directions. Movement inside deadDelta is ignored. Once the finger
 * leaves it, each further move event adds frame time. When that sum passes inputValidTime, the
 * direction fires and the rest of the drag is ignored. Releasing earlier fires on release, and
 * releasing inside the dead zone fires nothing.
 */
using PrineBex.Joystick;
using PrineBex.RenderCamera;
using UnityEngine;
using UnityEngine.Events;

public class VirtualAxisDragArea : EgoDragArea
{
    public float inputValidTime;
    public float deadDelta;

    private bool _dragInvalid;
    private bool _inactive;
    private float _runningTime;
    private Vector2 _beginPos;

    public UnityAction<EgoDirection> OnAxisDragAction;

    protected override void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
    {
        _dragInvalid = false;
        // The drag stays inactive until the finger leaves the dead zone.
        _inactive = true;
        _beginPos = fingerPos;
    }

    protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
    {
        if (_dragInvalid)
        {
            return;
        }
        if(_inactive)
        {
            // Compares squared lengths; deadDelta 10 means squared distance 100.
            if((fingerPos - _beginPos).sqrMagnitude < deadDelta *deadDelta)
            {
                return;
            }
            _inactive = false;
            _runningTime = 0;
            return;
        }
        // Time accrues only on move events, so a finger held still does not advance it.
        _runningTime += Time.deltaTime;
        if (_runningTime <= inputValidTime)
        {
            return;
        }
        _dragInvalid = true;
        OnAxisDrag(fingerPos - _beginPos);
    }

    protected override void OnDragEndHandle(Vector2 fingerPos)
    {
        if (_inactive || _dragInvalid)
        {
            return;
        }
        OnAxisDrag(fingerPos - _beginPos);
    }

    public void OnAxisDrag(Vector2 direction)
    {
        OnAxisDragAction?.Invoke(GetAxisDirection(direction));
    }
    private EgoDirection GetAxisDirection(Vector2 dir)
    {
        // Ties go horizontal. For example, (3,-3) gives right, while (0,0) gives left because x >
        // 0 fails.
        return Mathf.Abs(dir.x) >= Mathf.Abs(dir.y) ? dir.x > 0 ? EgoDirection.right : EgoDirection.left
            : dir.y > 0 ? EgoDirection.up : EgoDirection.down; ;
    }
}
