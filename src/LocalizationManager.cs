/*
 * Lazily created singleton that owns the primary and secondary localization tables. It chooses
 * which file each table loads through the language table, and dispatches "CHANGED" so enabled
 * LocalizeTarget components refresh. Init must run once before ChangeLanguage or
 * ChangeSecondaryLanguage do anything; after that, every change call fires the event. None as a
 * language means unset and resolves to DefaultLanguage.
 */
using PrineBex;
using UnityEngine;
public class LocalizationManager : EventDispatcher
{
    static LocalizationManager _instance;
    public static LocalizationManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Both tables start empty and are filled by LoadFile when a language is chosen.
    /// </summary>
    LocalizationCfg _primaryLocalizeData = new LocalizationCfg();
    LocalizationCfg _secondaryLocalizeData = new LocalizationCfg();
   
    bool _isInit;
    LanguageId _primaryLanguageId = LanguageId.None;//主语言
    LanguageId _secondaryLanguageId = LanguageId.None;//辅语言
    /// <summary>
    /// The fallback that DefaultLanguage tries when the device language has no row.
    /// </summary>
    LanguageId _preferDefaultLanguageId = LanguageId.None;//默认的首选项
    


    public void Init(LanguageId primaryLanguage = LanguageId.None, LanguageId secondaryLanguage = LanguageId.None, LanguageId preferDefaultLanguage = LanguageId.English)
    {
        // Init runs only once; later calls are ignored even with other arguments.
        if (_isInit)
        {
            return;
        }
        Debug.Log(string.Format("[LocalizationManager]初始化：primaryLanguage={0} secondaryLanguage={1} preferDefaultLanguage={2}"
            , primaryLanguage, secondaryLanguage, preferDefaultLanguage));
        _isInit = true;
        // Stored before the primary language is resolved, because a None primary goes through
        // DefaultLanguage, which reads this value.
        _preferDefaultLanguageId = preferDefaultLanguage;  
        Internal_ChangeLanguage(primaryLanguage);
        if (secondaryLanguage != LanguageId.None)
        {
            Internal_ChangeSecondaryLanguage(secondaryLanguage);
        }
        // Fired once, after both tables are loaded.
        LanguageChanged();
    }

    /// <summary>
    /// 编辑下确保本地化初始化
    /// </summary>
    public void EnsureInitInEditor()
    {
        if (!Application.isPlaying && !IsInit)
        {
            // Acts only in edit mode and only before Init. It uses the device language, with
            // English as the preferred fallback.
            Init(DeviceLanguage, LanguageId.None, LanguageId.English);
        }
    }

    public void ChangeLanguage(LanguageId languageId)
    {
        if (!CheckInit())
        {
            return;
        }
        Internal_ChangeLanguage(languageId);
        // Fires even when the language was already current and nothing was reloaded.
        LanguageChanged();
    }

    public void ChangeSecondaryLanguage(LanguageId languageId)
    {
        if (!CheckInit())
        {
            return;
        }
        // Passing None does not clear the secondary language, because CheckValid turns it into
        // DefaultLanguage.
        Internal_ChangeSecondaryLanguage(languageId);
        LanguageChanged();
    }

    /// <summary>
    /// 根据语言刷新重载配置
    /// </summary>
    public void Reload()
    {
        // Reloads both files for the current languages without firing CHANGED. The secondary table
        // is skipped while the secondary language is unset.
        if (IsInit)
        {
            Internal_ReloadPrimaryConfig(CurrentLanguage);
            if (_secondaryLanguageId!= LanguageId.None)
            {
                Internal_ReloadSecondaryConfig(SecondaryLanguage);
            }
        }
    }

    bool CheckInit()
    {
        return _isInit;
    }

    void LanguageChanged()
    {
        DispatchEvent("CHANGED");
    }

    LanguageId CheckValid(LanguageId languageId)
    {
        if (languageId == LanguageId.None)
        {
            // Other values pass through unchecked. A language with no row falls back later, in
            // GetLanguageConfig.
            languageId = DefaultLanguage;
        }
        return languageId;
    }

    void Internal_ChangeLanguage(LanguageId languageId)
    {
        languageId = CheckValid(languageId);
        // Choosing the current language again skips the reload; Reload refreshes the files.
        if (_primaryLanguageId == languageId)
        {
            return;
        }
        _primaryLanguageId = languageId;
        Internal_ReloadPrimaryConfig(languageId);
    }

    void Internal_ChangeSecondaryLanguage(LanguageId languageId)
    {
        languageId = CheckValid(languageId);
        if (_secondaryLanguageId == languageId)
        {
            return;
        }
        _secondaryLanguageId = languageId;

        LanguageVO languageConfig = GetLanguageConfig(languageId);
        // The row's file column is read under Config/, so file localize/en loads
        // Config/localize/en.
        _secondaryLocalizeData.LoadFile("Config/" + languageConfig.file);
    }

    void Internal_ReloadPrimaryConfig(LanguageId languageId)
    {
        LanguageVO languageConfig = GetLanguageConfig(languageId);
        _primaryLocalizeData.LoadFile("Config/" + languageConfig.file);
    }

    void Internal_ReloadSecondaryConfig(LanguageId languageId)
    {
        LanguageVO languageConfig = GetLanguageConfig(languageId);
        _secondaryLocalizeData.LoadFile("Config/" + languageConfig.file);
    }
    /// <summary>
    /// 获取主本地化信息
    /// </summary>
    public string GetLocalization(string id)
    {
        return PrimaryLocalizeCfg.GetText(id);
    }
    /// <summary>
    /// 获取辅本地化信息
    /// </summary>
    public string GetSecondaryLocalization(string id)
    {
        return SecondaryLocalizeCfg.GetText(id);
    }
   
    public LanguageVO GetLanguageConfig(LanguageId id)
    {
        // A language with no row uses the first row of the language table.
        if (!LanguageCfg.HasLanguage(id))
        {
            return LanguageCfg.GetFirstLanguage();
        }
        return LanguageCfg.GetLanguageData(id);
    }

    public LocalizationCfg Internal_CreateLocalizationCfg(LanguageId languageId)
    {
        // Builds a separate table for any language without changing the manager's own tables.
        var languageConfig = GetLanguageConfig(languageId);
        return new LocalizationCfg("Config/" + languageConfig.file);
    }


    #region Getter&Setter
    public LocalizationCfg PrimaryLocalizeCfg
    {
        get {
            // Reading the primary table in edit mode initializes the manager on demand; the
            // secondary getter does not.
            EnsureInitInEditor();
            return _primaryLocalizeData; 
        }
    }

    public LocalizationCfg SecondaryLocalizeCfg
    {
        get
        {
            return _secondaryLocalizeData;
        }
    }

    public LanguageCfg LanguageCfg
    {
        get
        {
            return CSVConfig<LanguageVO, LanguageCfg>.Instance;
        }
    }

    public LanguageId DeviceLanguage
    {
        get
        {
            LanguageId languageId;
            // Simplified and plain Chinese map to LanguageId.Chinese, and Traditional Chinese maps
            // to None. Any other system language is cast by its numeric value.
            if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                languageId = LanguageId.Chinese;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                languageId = LanguageId.None;
            }
            else
            {
                languageId = (LanguageId)Application.systemLanguage;
            }

            return languageId;
            
        }
    }

    /// <summary>
    /// 首次启动游戏使用的语言，目前跟随设备语言
    /// </summary>
    public LanguageId DefaultLanguage
    {
        get
        {
            
            LanguageId languageId = DeviceLanguage;
            // Tries the device language, then the preferred default, then the language table's own
            // default. Example: if device French and preferred English both lack rows, the first
            // row's language is used, or English if the table is empty.
            if (!LanguageCfg.HasLanguage(languageId))
            {
                languageId = _preferDefaultLanguageId;
            }
            if (!LanguageCfg.HasLanguage(languageId))
            {
                languageId = LanguageCfg.DefaultLanguage;
            }
            return languageId;
        }
    }
    /// <summary>
    /// 当前主语言
    /// </summary>
    public LanguageId CurrentLanguage
    {
        get
        {
            return _primaryLanguageId;
        }
    }
    /// <summary>
    /// 当前辅助语言
    /// </summary>
    public LanguageId SecondaryLanguage
    {
        get
        {
            return _secondaryLanguageId;
        }
    }
    /// <summary>
    /// 是否已初始化
    /// </summary>
    public bool IsInit
    {
        get { return _isInit; }
    }

    #endregion
}
