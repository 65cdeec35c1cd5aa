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

    /// <summary>
    /// This is floor, not truncation: -0.5 lies in cell -1 and 2.7 lies in cell 2.
    /// </summary>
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

    public static EgoPoint2 operator +(EgoPoint2 a, Vector2 b)
    {
        return new EgoPoint2(a.x + b.x, a.y + b.y);
    }

    public static EgoPoint2 operator -(EgoPoint2 a, Vector2 b)
    {
        return new EgoPoint2(a.x - b.x, a.y - b.y);
    }

    /// <summary>
    /// The conversion is explicit both ways, and the fractional part is kept.
    /// </summary>
    public static explicit operator EgoPoint2(Vector2 v)
    {
        return new EgoPoint2(v.x, v.y);
    }

    public static explicit operator Vector2(EgoPoint2 p)
    {
        return new Vector2(p.x, p.y);
    }

    public static bool operator ==(EgoPoint2 a, EgoPoint2 b)
    {
        // Exact float comparison. IntEquals tells whether two points share a cell.
        return a.x == b.x && a.y == b.y;
    }

    public static bool operator !=(EgoPoint2 a, EgoPoint2 b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return obj is EgoPoint2 other && this == other;
    }

    public override int GetHashCode()
    {
        return x.GetHashCode() ^ (y.GetHashCode() << 2);
    }

    /// <summary>
    /// 是否在同一个格子（比较 IntX / IntY）
    /// </summary>
    public bool IntEquals(EgoPoint2 other)
    {
        return IntX == other.IntX && IntY == other.IntY;
    }

    public override string ToString()
    {
        return $"({x}, {y})";
    }
}
