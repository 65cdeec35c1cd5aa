/// <summary>
/// 数学工具
/// </summary>
public static class EgoMath
{
    /// <summary>
    /// 把索引循环到 [0, count)，例如 count 为 3 时 -1 得到 2，3 得到 0；count 不大于 0 时返回 0
    /// </summary>
    public static int RepeatIndex(int index, int count)
    {
        if (count <= 0)
        {
            return 0;
        }
        int result = index % count;
        if (result < 0)
        {
            result += count;
        }
        return result;
    }
}
