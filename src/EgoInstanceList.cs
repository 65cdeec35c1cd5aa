using UnityEngine;

/// <summary>
/// 格子列表：在自身下按 column x row 的格子实例化 prefab，
/// 格子 (0,0) 在本地原点，x 向右、y 向下增长，间距为 size + space
/// </summary>
public class EgoInstanceList<T> : BaseObject where T : Component
{
    public GameObject prefab;
    /// <summary>
    /// 列数
    /// </summary>
    public int column = 1;
    /// <summary>
    /// 行数
    /// </summary>
    public int row = 1;
    /// <summary>
    /// 格子大小
    /// </summary>
    public Vector2 size = Vector2.one;
    /// <summary>
    /// 格子间隔
    /// </summary>
    public Vector2 space;

    protected T[,] instances = new T[0, 0];

    private Vector2 Pitch => size + space;

    #region 创建

    /// <summary>
    /// 重新创建全部格子
    /// </summary>
    public void ReCreat()
    {
        // Must run before the array is replaced, because it walks the old instances to destroy
        // them.
        ReadyCreat();
        // A negative column or row throws here, and zero gives an empty grid. Cells that a
        // subclass skips stay null.
        instances = new T[column, row];
        for (int y = 0; y < row; y++)
        {
            for (int x = 0; x < column; x++)
            {
                OnCreat(x, y);
            }
        }
        CreatComplete();
    }

    /// <summary>
    /// 创建前执行：销毁上次创建的物体
    /// </summary>
    protected virtual void ReadyCreat()
    {
        foreach (var instance in instances)
        {
            if (instance != null)
            {
                // Destroy takes effect at the end of the frame, so the old objects still exist
                // while the new ones are built.
                Destroy(instance.gameObject);
            }
        }
    }

    /// <summary>
    /// 创建一个格子，子类可以跳过不创建
    /// </summary>
    protected virtual void OnCreat(int x, int y)
    {
        GameObject obj = EgoTool.Instance(prefab, transform);
        // The prefab may be an inactive template, so each copy is switched on.
        obj.SetActive(true);
        obj.transform.localPosition = GetLocalPosition(x, y);
        // Registered before IsCreated so that the hook can already read the cell through
        // GetGameObject.
        SetGameObject(obj, x, y);
        IsCreated(obj, x, y);
    }

    /// <summary>
    /// 格子物体创建并登记之后执行
    /// </summary>
    protected virtual void IsCreated(GameObject obj, int x, int y)
    {
    }

    /// <summary>
    /// 全部格子创建完成
    /// </summary>
    protected virtual void CreatComplete()
    {
    }

    #endregion

    #region 格子

    /// <summary>
    /// 登记格子上的物体，obj 为空时清空格子
    /// </summary>
    public virtual void SetGameObject(GameObject obj, int x, int y)
    {
        // There is no bounds check: an index outside column x row throws. An object without T
        // registers null.
        instances[x, y] = obj == null ? null : obj.GetComponent<T>();
    }

    public void SetGameObject(GameObject obj, EgoPoint2 index)
    {
        SetGameObject(obj, index.IntX, index.IntY);
    }

    /// <summary>
    /// 格子外返回 null
    /// </summary>
    public T GetGameObject(int x, int y)
    {
        // The check floors through IntX/IntY, so a negative or too large index yields null instead
        // of throwing.
        if (CheckOutSide(new EgoPoint2(x, y)))
        {
            return null;
        }
        return instances[x, y];
    }

    public T GetGameObject(EgoPoint2 index)
    {
        return GetGameObject(index.IntX, index.IntY);
    }

    public T GetGameObject(Vector2 index)
    {
        return GetGameObject((EgoPoint2)index);
    }

    /// <summary>
    /// 二维坐标转一维序号，按行从左到右
    /// </summary>
    public int ExchangeIndex(int x, int y)
    {
        // There is no range check. With column 4, (1, 2) gives 9.
        return y * column + x;
    }

    public int ExchangeIndex(EgoPoint2 index)
    {
        return ExchangeIndex(index.IntX, index.IntY);
    }

    /// <summary>
    /// 是否在格子外
    /// </summary>
    public bool CheckOutSide(EgoPoint2 index)
    {
        return index.IntX < 0 || index.IntX >= column || index.IntY < 0 || index.IntY >= row;
    }

    /// <summary>
    /// 格子中心的本地坐标
    /// </summary>
    protected Vector3 GetLocalPosition(int x, int y)
    {
        // Y is negated because rows grow downward.
        return new Vector3(x * Pitch.x, -y * Pitch.y, 0);
    }

    #endregion

    #region 坐标转换

    /// <summary>
    /// 世界坐标转浮点格子坐标，格子 x 覆盖 [x, x+1)，例如格子中心为 (x+0.5, y+0.5)
    /// </summary>
    public EgoPoint2 GetFloatIndexByPosition(Vector2 position)
    {
        Vector3 local = transform.InverseTransformPoint(position);
        // Pitch must be non-zero on both axes. With pitch (1, 1), local (0.3, -0.6) gives (0.8,
        // 1.1), which is cell (0, 1).
        return new EgoPoint2(local.x / Pitch.x + 0.5f, -local.y / Pitch.y + 0.5f);
    }

    /// <summary>
    /// 世界坐标所在的格子；inSize 时落在格子间隔里返回 (-1,-1)
    /// </summary>
    public EgoPoint2 GetIndexByPosition(Vector3 position, bool inSize = false)
    {
        EgoPoint2 floatIndex = GetFloatIndexByPosition(position);
        EgoPoint2 index = new EgoPoint2(floatIndex.IntX, floatIndex.IntY);
        if (inSize)
        {
            // Measured against size, not pitch. With size 1 and space 0.2, local x 0.55 floors to
            // cell 0 but lies 0.05 past its edge, so it counts as gap.
            Vector3 local = transform.InverseTransformPoint(position);
            Vector3 center = GetLocalPosition(index.IntX, index.IntY);
            if (Mathf.Abs(local.x - center.x) > size.x / 2 || Mathf.Abs(local.y - center.y) > size.y / 2)
            {
                return new EgoPoint2(-1, -1);
            }
        }
        // A cell outside the grid is returned as it is; CheckOutSide tells whether it is inside.
        return index;
    }

    #endregion

    #region 方向

    public EgoPoint2 GetPointByDirection(EgoPoint2 index, EgoDirection direction)
    {
        switch (direction)
        {
            case EgoDirection.left:
                return GetLeft(index);
            case EgoDirection.right:
                return GetRight(index);
            case EgoDirection.up:
                return GetUp(index);
            case EgoDirection.down:
                return GetDown(index);
        }
        // Any other direction returns the index unchanged.
        return index;
    }

    public EgoPoint2 GetLeft(EgoPoint2 index)
    {
        // Works on the raw floats, so a fractional index stays fractional and the result may leave
        // the grid.
        return new EgoPoint2(index.x - 1, index.y);
    }

    public EgoPoint2 GetRight(EgoPoint2 index)
    {
        return new EgoPoint2(index.x + 1, index.y);
    }

    /// <summary>
    /// y 向下增长，所以上方是 y-1
    /// </summary>
    public EgoPoint2 GetUp(EgoPoint2 index)
    {
        return new EgoPoint2(index.x, index.y - 1);
    }

    public EgoPoint2 GetDown(EgoPoint2 index)
    {
        return new EgoPoint2(index.x, index.y + 1);
    }

    #endregion
}
