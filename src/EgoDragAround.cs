using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 绕自身中心拖动：手指绕中心转过的角度累加到开始时的 CurrentAngle 上。
/// angle 为 [0, 360) 的 Z 轴角度（逆时针为正，0 为朝上），
/// count 为从 0 度起顺时针转过的整圈数（逆时针越过 0 度为负），例如从 0 度顺时针转一圈半为 (180, 1)
/// </summary>
public class EgoDragAround : BaseObject, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// 从 0 度起顺时针转过的角度
    /// </summary>
    private float _clockwiseAngle;
    private float _lastFingerAngle;

    /// <summary>
    /// 开始拖动时的 Z 轴角度
    /// </summary>
    protected virtual float CurrentAngle => 0;

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Clockwise is the negated counter-clockwise angle, wrapped to [0, 360). A CurrentAngle of
        // 90 starts at 270 with count 0.
        _clockwiseAngle = EgoTool.RotationBetween360(-CurrentAngle);
        // Recorded before any OnDrag so that the first delta is measured from where the finger
        // went down.
        _lastFingerAngle = GetFingerAngle(eventData.position);
        OnDragAngleBeginHandle(Angle, Count);
    }

    public void OnDrag(PointerEventData eventData)
    {
        float fingerAngle = GetFingerAngle(eventData.position);
        // 每次取最近的转向，例如手指从 170 度到 -170 度是逆时针转了 20 度
        _clockwiseAngle -= Mathf.DeltaAngle(_lastFingerAngle, fingerAngle);
        // Each delta is taken from the previous event. A jump of more than 180 degrees between two
        // events is read the short way round.
        _lastFingerAngle = fingerAngle;
        OnDragAngleMoveHandle(Angle, Count);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        OnDragAngleEndHandle(Angle, Count);
    }

    private float Angle => EgoTool.RotationBetween360(-_clockwiseAngle);

    /// <summary>
    /// Floor, so -30 clockwise gives count -1 with Angle 30.
    /// </summary>
    private int Count => Mathf.FloorToInt(_clockwiseAngle / 360f);

    /// <summary>
    /// 手指相对中心的角度，x 轴正方向为 0，逆时针为正
    /// </summary>
    private float GetFingerAngle(Vector2 screenPos)
    {
        Vector3 offset = EgoTool.ScreenToWorldPos(screenPos) - transform.position;
        return Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
    }

    protected virtual void OnDragAngleBeginHandle(float angle, int count)
    {
    }

    protected virtual void OnDragAngleMoveHandle(float angle, int count)
    {
    }

    protected virtual void OnDragAngleEndHandle(float angle, int count)
    {
    }
}
