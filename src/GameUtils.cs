/// <summary>
/// 游戏通用工具
/// </summary>
public static class GameUtils
{
    /// <summary>
    /// 按宽度等比缩放尺寸：x 变为 xSize，y 按同样比例缩放，例如 (200, 100) 按 50 得到 (50, 25)
    /// </summary>
    public static void ChangeBoxSizeByXSize(float xSize, ref float x, ref float y)
    {
        // A zero width has no ratio to keep, so only x is set.
        if (x != 0)
        {
            y = y * xSize / x;
        }
        x = xSize;
    }
}
