public class IAPConfig_IOS
{
    //大版本号
    private static readonly string businessModelMajorVersion_Ios = "1.0";
    private static readonly string businessModelMajorVersion_Mac = "1.0.0";
    
    public static string MajorVersion
    {
        get { return ""; }
    }
}
