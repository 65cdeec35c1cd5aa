/// <summary>
/// Achievement platform whose show, unlock and reset calls do nothing; progress still uses the base
/// class's local save storage.
/// </summary>
public class DefaultSocialPlatform : BaseSocialPlatform
{
    protected override void OnShowAchProgressImplement(string achievementId, uint nCurProgress, uint nMaxProgress)
    {
    }

    protected override void OnUnlockAchievementImplement(string achievementId)
    {
    }

    protected override void OnCleanAchievementImplement(string achievementId)
    {
    }
}
