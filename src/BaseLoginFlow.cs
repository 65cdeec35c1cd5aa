/// <summary>
/// Runs one login attempt at a time and reports its outcome. Init takes effect only on its first
/// call, storing the slot flag before OnInitHandle runs. StartLogin is ignored while an attempt is
/// busy; otherwise it stores both callbacks and calls the subclass's OnLoginHandle, which must end
/// by calling LoginSuccessHandle or LoginFailHandle. Those clear the busy flag, record IsSuccess,
/// and drop both stored callbacks before invoking the matching one, so a callback may start a new
/// login without its handlers being cleared afterward.
/// </summary>
public abstract class BaseLoginFlow
{
    public delegate void SuccessHandle();

    public delegate void FailHandle(string reason);

    private SuccessHandle successHnadle;

    private FailHandle failHandle;

    private bool isBusy;

    private bool isInit;

    private bool isEnableSlot;

    private bool isSuccess;

    protected abstract void OnLoginHandle();

    public void Init(bool enableSlot)
    {
        if (!isInit)
        {
            isInit = true;
            isEnableSlot = enableSlot;
            OnInitHandle();
        }
    }

    public void Destroy()
    {
        OnDestroyHandle();
    }

    public void StartLogin(SuccessHandle successHnadle, FailHandle failHandle)
    {
        if (!isBusy)
        {
            this.successHnadle = successHnadle;
            this.failHandle = failHandle;
            isBusy = true;
            OnLoginHandle();
        }
    }

    protected void LoginSuccessHandle()
    {
        isSuccess = true;
        isBusy = false;
        SuccessHandle successHandle = successHnadle;
        successHnadle = null;
        failHandle = null;
        successHandle?.Invoke();
    }

    protected void LoginFailHandle(string reason)
    {
        isSuccess = false;
        isBusy = false;
        FailHandle failHandle = this.failHandle;
        this.failHandle = null;
        successHnadle = null;
        failHandle?.Invoke(reason);
    }

    protected virtual void OnInitHandle()
    {
    }

    protected virtual void OnDestroyHandle()
    {
    }

    public bool IsEnableSlot => isEnableSlot;

    public bool IsSuccess => isSuccess;
}
