/// <summary>
/// Steam achievement platform: initialization completes at once, show and unlock pass the id
/// unchanged to SteamHelper, reset does nothing, and progress uses the base class's local storage.
/// </summary>
public class SteamSocialPlatform : BaseSocialPlatform
{
    protected override void OnInitHandle()
    {
        base.OnInitHandle();
        InitFinishCallBack();
    }

    protected override void OnShowAchProgressImplement(string id, uint nCurProgress, uint nMaxProgress)
    {
        SteamHelper.Instance.ShowAchievementProgress(GetAchievementId(id), nCurProgress, nMaxProgress);
    }

    protected override void OnUnlockAchievementImplement(string id)
    {
        SteamHelper.Instance.UnlockAchievement(GetAchievementId(id));
    }

    protected override void OnCleanAchievementImplement(string id)
    {
    }

    private string GetAchievementId(string id)
    {
        return id;
    }
}
