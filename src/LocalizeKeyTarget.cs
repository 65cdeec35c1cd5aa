/// <summary>
/// Base for key-based localization. With an empty key it neither subscribes nor updates. Otherwise
/// each update fetches the primary and secondary texts for the key from LocalizationManager and
/// hands both to OnDoLocalizeHandle. LocalizeTarget subscribes only from OnEnable, so a key set
/// while enabled is not subscribed until the next enable.
/// </summary>
public abstract class LocalizeKeyTarget : LocalizeTarget
{
 
    public string key;
    protected abstract void OnDoLocalizeHandle(string primaryText, string secondaryText);

    protected override void OnAddListenerHandle()
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        base.OnAddListenerHandle();

    }

    protected override void OnRemoveListenerHandle()
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        base.OnRemoveListenerHandle();
    }

    /// <summary>
    /// 执行Label相关的本地化
    /// </summary>
    protected override void OnLocalizeUpdateHandle()
    {
        base.OnLocalizeUpdateHandle();
        if (string.IsNullOrEmpty(key))
        {
            return;   
        }
        string text = LocalizationManager.Instance.GetLocalization(key);
        string secondaryText = LocalizationManager.Instance.GetSecondaryLocalization(key);
        OnDoLocalizeHandle(text, secondaryText);
    }

}
