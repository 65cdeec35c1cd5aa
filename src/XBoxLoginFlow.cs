/// <summary>
/// Reports login success immediately, loading no save data.
/// </summary>
public class XBoxLoginFlow : BaseLoginFlow
{

    protected override void OnLoginHandle()
    {
        LoginSuccessHandle();
    }

}
