using UnityEngine;

/// <summary>
/// 点击位置修正：点到挂有此组件的物体时，移动目标换成离点击处最近的修正点
/// </summary>
public class TouchPointFix : BaseObject
{
    public Transform[] fixPoints;

    /// <summary>
    /// 获取离pos最近的修正点坐标
    /// </summary>
    public Vector3 GetNearestPos(Vector3 pos)
    {
        // With no fix points, pos comes back unchanged.
        Vector3 nearestPos = pos;
        float nearestDistance = float.MaxValue;
        foreach (var point in fixPoints)
        {
            float distance = Vector3.Distance(pos, point.position);
            // Strict less-than, so on a tie the earlier point in fixPoints wins.
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearestPos = point.position;
            }
        }
        return nearestPos;
    }
}
