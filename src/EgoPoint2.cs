using System;
using UnityEngine;

/// <summary>
/// 二维格子坐标：可以是半格的浮点坐标，IntX / IntY 取所在的格子
/// </summary>
[Serializable]
public struct EgoPoint2
{
    public float x;
    public float y;

    public EgoPoint2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public int IntX => Mathf.FloorToInt(x);

    public int IntY => Mathf.FloorToInt(y);

    public static EgoPoint2 operator +(EgoPoint2 a, EgoPoint2 b)
    {
        return new EgoPoint2(a.x + b.x, a.y + b.y);
    }

    public static EgoPoint2 operator -(EgoPoint2 a, EgoPoint2 b)
    {
        return new EgoPoint2(a.x - b.x, a.y - b.y);
    }

    public static explicit operator EgoPoint2(Vector2 v)
    {
        return new EgoPoint2(v.x, v.y);
    }

    public override string ToString()
    {
        return $"({x}, {y})";
    }
}
