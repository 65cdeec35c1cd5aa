/// <summary>
/// 红点路径
/// </summary>
public class RedPath
{
    /// <summary>
    /// Child keys extend their parent key with a slash segment, as RedPoint1/Item1 extends
    /// RedPoint1.
    /// </summary>
    public static string RedPoint1 = "RedPoint1";
    public static string RedPoint2 = "RedPoint2";
    public static string RedPoint1_Item1 = "RedPoint1/Item1";
    public static string RedPoint1_Item2 = "RedPoint1/Item2";
    public static string RedPoint2_Item1 = "RedPoint2/Item1";
    public static string RedPoint2_Item2 = "RedPoint2/Item2";
    
}
