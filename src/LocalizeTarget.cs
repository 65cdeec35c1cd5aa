/*
 * Base component that subscribes to the manager's "CHANGED" event while enabled, and refreshes its
 * localization on enable and on each event through virtual hooks. Until the manager is initialized
 * it neither subscribes nor refreshes, so a component enabled earlier gets no event-driven refresh
 * until it is enabled again.
 */
using UnityEngine;

public class LocalizeTarget : MonoBehaviour
{
    void OnEnable()
    {
        if (!LocalizationManager.Instance.IsInit)
        {
            return;
        }
        OnAddListenerHandle();
        UpdateLocalize();
    }

    void OnDisable()
    {
        if (!LocalizationManager.Instance.IsInit)
        {
            return;
        }
        OnRemoveListenerHandle();
    }

    void OnLanguageChanged()
    {
        UpdateLocalize();
    }

    void UpdateLocalize()
    {   
        OnLocalizeUpdateHandle();
    }

    #region VIRTUAL

    /// <summary>
    /// Subclasses override this to add conditions; LocalizeKeyTarget skips subscribing when its key
    /// is empty.
    /// </summary>
    protected virtual void OnAddListenerHandle()
	{
        LocalizationManager.Instance.AddListener("CHANGED", OnLanguageChanged);
    }

	protected virtual void OnRemoveListenerHandle()
	{
        LocalizationManager.Instance.RemoveListener("CHANGED", OnLanguageChanged);
    }

    /// <summary>
    /// Empty here; subclasses do the actual text update.
    /// </summary>
    protected virtual void OnLocalizeUpdateHandle()
    {
        
    }

    #endregion
    /// <summary>
	/// 获取本地化的文本信息
	/// </summary>
	public string GetLocalizeText(string key)
    {
        return LocalizationManager.Instance.GetLocalization(key);
    }

    #region Getter&Setter
    /// <summary>
    /// 当前语言
    /// </summary>
    public LanguageId CurrentLanguage
    {
        get
        {
            return LocalizationManager.Instance.CurrentLanguage;
        }
    }
    /// <summary>
    /// 辅助语言
    /// </summary>
    public LanguageId SecondaryLanguage
    {
        get
        {
            return LocalizationManager.Instance.SecondaryLanguage;
        }
    }
    #endregion
}
