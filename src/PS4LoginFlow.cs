/// <summary>
/// Reports login success immediately, without loading any save data.
/// </summary>
public class PS4LoginFlow : DefaultLoginFlow
{

    protected override void OnLoginHandle()
    {
        LoginSuccessHandle();
    }

}
