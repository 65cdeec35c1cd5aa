/*
 * Binds the settings panel controls to Visitor.UserData: music and sound sliders, a mini-game tips
 * toggle and a language dropdown. Listeners and the language options are set up once on awake, and
 * each enable copies the stored values back into the controls. Every control change is written
 * straight into UserData.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 语言、游戏音量、音效音量
/// </summary>
public class SettingModule : BaseObject
{
    /// <summary>
    /// Pairs a language with the sprite shown for it in the dropdown, filled in the inspector.
    /// </summary>
    [Serializable]
    public class LanguageData
    {
        public LanguageId languageId;
        public Sprite icon;
    }
    
    public Slider musicSlider;

    public Slider audioSlider;
    
    public TMP_Dropdown languageDropdown;

    public Toggle isOpenMiniGameTips;
    
    public List<LanguageData> languageData;
    
    private readonly List<TMP_Dropdown.OptionData> _languageOptions = new List<TMP_Dropdown.OptionData>();

    /// <summary>
    /// Holds the LanguageId for each dropdown option in the same order, so a dropdown index maps to
    /// a language through this list.
    /// </summary>
    private readonly List<LanguageId> _languageIds = new List<LanguageId>();

    protected override void OnAwake()
    {
        base.OnAwake();
        Init();
    }

    private void Init()
    {
        musicSlider.onValueChanged.AddListener(MusicValueChange);
        audioSlider.onValueChanged.AddListener(AudioValueChange);
        isOpenMiniGameTips.onValueChanged.AddListener(MiniGameTipsValueChange);
        languageDropdown.onValueChanged.AddListener(LanguageIdChange);
        SetLanguageOptions();
    }
    
    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateData();
    }
    
    private void UpdateData()
    {
        // The listeners added in Init fire on these assignments when a value changes, writing the
        // same values back into UserData.
        musicSlider.value = Visitor.UserData.MusicVolume;
        audioSlider.value = Visitor.UserData.SoundVolume;
        isOpenMiniGameTips.isOn = Visitor.UserData.IsOpenMiniGameTips;
        // A LanguageId that is not in the config list gives -1 here, and the dropdown is left as it is
        // rather than writing another language over the stored one.
        var languageIndex = _languageIds.IndexOf(Visitor.UserData.LanguageId);
        if (languageIndex >= 0) languageDropdown.value = languageIndex;
    }

    private void MusicValueChange(float value)
    {
        Visitor.UserData.MusicVolume = value;
    }

    private void AudioValueChange(float value)
    {
        Visitor.UserData.SoundVolume = value;
    }

    private void SetLanguageOptions()
    {
        languageDropdown.options.Clear();
        _languageIds.Clear();
        _languageOptions.Clear();
        // Options follow the config list order, not languageData, so only languages present in the
        // config appear.
        foreach (var vo in CSVConfig<LanguageVO, LanguageCfg>.Instance.GetConfigList())
        {
            _languageIds.Add(vo.languageId);
            // Options carry only an image and no text; a language with no languageData entry gets
            // a null sprite.
            _languageOptions.Add(new TMP_Dropdown.OptionData(GetLanguageIcon(vo.languageId)));
        }
        languageDropdown.options = _languageOptions;
    }

    private Sprite GetLanguageIcon(LanguageId languageId)
    {
        foreach (var data in languageData)
        {
            if (data.languageId == languageId)
            {
                return data.icon;
            }
        }

        return null;
    }
    
    private void LanguageIdChange(int value)
    {
        Visitor.UserData.LanguageId = _languageIds[value];
    }

    private void MiniGameTipsValueChange(bool isOn)
    {
        Visitor.UserData.IsOpenMiniGameTips = isOn;
    }
}
