/*
 * Describes a 2D physics query as a line, circle or rectangle, set in the inspector and placed
 * relative to an optional target transform. Positions are computed on demand: Anchor is the
 * target's world position (converted for UGUI targets) or the origin, and Face mirrors every
 * configured x offset and width when the target is flipped. CheckHit returns the first hit object
 * and CheckHitList returns all of them. OnGizmosHandle draws the same shape for debugging.
 */
using UnityEngine;
using System.Collections.Generic;

///<summary>
/// 物理检测参数
/// </summary>
[System.Serializable]
public class PhyCheckParam
{
    //类型
    public enum PhysicsType
    {
        Line,
		Circle,
		Rectange,
		None
    }

    [Tooltip("检测类型")]
	[Header("属性")]
    public PhysicsType checkType = PhysicsType.Rectange;
    [Tooltip("线段检测类型时线的大小")]
    public Vector2 lineTo = new Vector2(1, 0);
    [Tooltip("圆形检测时的半径")]
    public float radius = 1;
    [Tooltip("矩形检测时的尺寸")]
    public Vector2 size = Vector2.one;

    [Header("其他")]
    public LayerMask checkLayer;
    public Transform target;
    //如果物体是GUI物体，比如target是canvas的子物体。会因为canvas的缩放，导致检测出问题。
    //所以需要增加一个设定，通过isUGUITarget来进行坐标转换。
    public bool isUGUITarget = false;
    [Tooltip("检测中心点")]
    public Vector2 center;

    #region qick function
    /// 进行范围检测
    public bool CheckHit()
    {
        // The returned GameObject converts to bool through Unity's object check, so the result is
        // true when something was hit.
        return CheckHit(checkType);
    }
    public GameObject CheckHit(PhysicsType type)
    {
        switch (type)
        {
			case PhysicsType.Line:
			{
				var hit = LineCheck();
				// Linecast returns a hit with a null collider when nothing is hit, and that case
				// gives null here.
				return hit.collider != null ? hit.collider.gameObject : null;
                    
            }
			case PhysicsType.Circle:
			{
				//检测圆形物体
				Vector2 pos = Center;
				var col = Physics2D.OverlapCircle(pos, radius, checkLayer);
				return col  ? col.gameObject : null;
            }
			case PhysicsType.Rectange:
			{
				// The corners are center minus and plus half the size. With Center (4,2) and
				// BoxSize (2,1), they are (3,1.5) and (5,2.5).
				Vector2 pos1 = new Vector2(Center.x - BoxSize.x / 2, Center.y - BoxSize.y / 2);
				Vector2 pos2 = new Vector2(Center.x + BoxSize.x / 2, Center.y + BoxSize.y / 2);
				//检测矩形物体
				var col = Physics2D.OverlapArea(pos1, pos2, checkLayer);
				return col ? col.gameObject : null;
            }
        }
        // None, and any other type, hits nothing.
        return null;
    }

    public List<GameObject> CheckHitList()
    {
        return CheckHitList(checkType);
    }
    public List<GameObject> CheckHitList(PhysicsType type)
    {
        // The list is always returned, empty when nothing is hit or the type is None.
        List<GameObject> list = new List<GameObject>();
        switch (type)
        {
			case PhysicsType.Line:
			{
				var hits = Physics2D.LinecastAll(LineFrom, LineTo, checkLayer);
				foreach (var item in hits)
				{
					if (item.collider != null)
					{
                            list.Add(item.collider.gameObject);
					}
				}
			}
                break;
			case PhysicsType.Circle:
			{
                    //检测圆形物体
                    var cols = Physics2D.OverlapCircleAll(Center, radius, checkLayer);
				foreach (var item in cols)
				{
					if (item != null)
					{
                            list.Add(item.gameObject);
                        }
				}
			}
                break;
			case PhysicsType.Rectange:
			{
				Vector2 pos1 = new Vector2(Center.x - BoxSize.x / 2, Center.y - BoxSize.y / 2);
				Vector2 pos2 = new Vector2(Center.x + BoxSize.x / 2, Center.y + BoxSize.y / 2);
				//检测矩形物体
				var cols = Physics2D.OverlapAreaAll(pos1, pos2, checkLayer);
				foreach (var item in cols)
				{
					if (item != null)
					{
                            list.Add(item.gameObject);
                        }
				}
			}
                break;
        }
        return list;
    }
    /// 简化代码
    public RaycastHit2D LineCheck()
    {
        return Physics2D.Linecast(LineFrom, LineTo, checkLayer);
    }
    #endregion
    #region debug
    public void OnGizmosHandle()
    {
        OnGizmosHandle(Color.red);
    }
    public void OnGizmosHandle(Color color)
    {
        Color old_color = Gizmos.color;
        // The alpha is forced to half, and the previous gizmo color is restored afterwards so
        // later drawing is unaffected.
        color.a = 0.5f;
        Gizmos.color = color;
        switch (checkType)
        {
			case PhysicsType.Line:
            Gizmos.DrawLine(LineFrom, LineTo);
                    break;
			case PhysicsType.Circle:
            Gizmos.DrawWireSphere(Center, radius);
                    break;
			case PhysicsType.Rectange:
            // The rectangle is drawn as a filled cube, and None draws nothing.
            Gizmos.DrawCube(Center, BoxSize);
                    break;
        }
        Gizmos.color = old_color;
    }
    #endregion
    #region private helpers
    protected Vector2 LineFrom
    {
        get
        {
            // A line starts at the mirrored center, not at the anchor itself.
            return Center;
        }
    }
    protected Vector2 LineTo
    {
        get
        {
            Vector2 s = lineTo;
            s.x *= Face;
            // With the target at (5,2), scale.x of -1 and lineTo (1,0), the line ends at (4,2).
            return Anchor + s;
        }
    }
    protected Vector2 Center
    {
        get
        {
            Vector2 c = center;
            c.x *= Face;
            // With center (1,0), the target at (5,2) and Face -1, this gives (4,2).
            return Anchor + c;
        }
    }
    protected Vector2 BoxSize
    {
        get
        {
            Vector2 s = size;
            s.x *= Face;
            // Width takes the facing sign, so a mirrored target yields a negative x size; the
            // rectangle corners simply swap sides.
            return s;
        }
    }
    protected Vector2 Anchor
    {
        get
        {
            if (target != null)
            {
                if (isUGUITarget)
                {
                    // For a UGUI target, the position is converted so that canvas scaling does not
                    // distort the query.
                    return EgoTool.UGUIToWorldPosition(target.position);
                }
                else
                {
                    return target.transform.position;
                }
            }
            return Vector2.zero;
        }
    }
    protected int Face
    {
        get
        {
            if (target != null)
            {
                // A target is mirrored by a negative x scale (as Hero.ChangeFace turns left), which
                // gives -1; zero and positive scales give 1.
                return (int)Mathf.Sign(target.transform.localScale.x);
            }
            return 1;
        }
    }
    #endregion
}
