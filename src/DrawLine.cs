using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 画线：每条线是 linePrefab 的一个实例，放在起点并朝终点拉伸
/// （linePrefab 的图片宽 1 个单位、轴心在左端）
/// </summary>
public class DrawLine : BaseObject
{
    public SpriteRenderer linePrefab;

    private List<SpriteRenderer> _lines = new List<SpriteRenderer>();

    /// <summary>
    /// 清除画过的线
    /// </summary>
    public void Clean()
    {
        foreach (var line in _lines)
        {
            // Destroy is deferred to the end of the frame, and the list is cleared right away.
            Destroy(line.gameObject);
        }
        _lines.Clear();
    }

    /// <summary>
    /// 按数据逐条画线
    /// </summary>
    public void DrawByPoints(List<DrawLineVO> points)
    {
        foreach (var vo in points)
        {
            // The prefab may be inactive, so each copy is switched on.
            SpriteRenderer line = EgoTool.Instance<SpriteRenderer>(linePrefab.gameObject, transform);
            line.gameObject.SetActive(true);
            Vector3 dir = vo.to - vo.from;
            line.transform.position = vo.from;
            // Points the line from start to end; a direction of (1, 1) gives 45°.
            line.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
            // Scaling the 1-unit sprite by the length makes it end at the target; (3, 4) gives 5.
            // Any scale on this object scales the length too.
            line.transform.SetLocalScaleX(dir.magnitude);
            line.color = vo.color;
            _lines.Add(line);
        }
    }
}
