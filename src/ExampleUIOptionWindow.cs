/*
 * Options window that binds the music and sound sliders to the stored user volumes and cycles the
 * language through the configured list. Listeners and the language list are set up once in
 * OnAwake. Each OnEnable reloads the slider values and the current language index from the
 * services, so the window reflects changes made elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 选项窗口
/// </summary>
public class ExampleUIOptionWindow : EgoUIWindow
{
    public Slider musicSlider;
    public Slider audioSlider;
    public Button languageBtn;
    public Button closeBtn;

    private Text languageText;
    private List<LanguageId> languageIds;
    private int curIndex = 0;

	public static EgoWindow Instance => Visitor.Logic.Singleton<EgoWindow>("Test/TestOptionWindow");

	protected override void OnAwake()
    {
        base.OnAwake();

        this.closeBtn.onClick.AddListener(OnClickClose);
        this.languageBtn.onClick.AddListener(OnClickLanguage);
        this.languageText = languageBtn.GetComponentInChildren<Text>();
        Init();
    }

    private void Init()
    {
        this.musicSlider.onValueChanged.AddListener(MusicValueChange);
        this.audioSlider.onValueChanged.AddListener(AudioValueChange);
        this.languageIds = new List<LanguageId>();
        var list = Visitor.Localization.LanguageCfg.GetConfigList();
        foreach (var item in list)
        {
            this.languageIds.Add(item.languageId);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateData();
    }

	private void UpdateData()
	{
        // Setting a slider value fires onValueChanged when the value differs, which writes the
        // same value back into UserData.
        musicSlider.value = Visitor.UserData.MusicVolume;
        audioSlider.value = Visitor.UserData.SoundVolume;
        // If the current language is missing from the list, IndexOf gives -1 and the index falls
        // back to the first entry.
        this.curIndex = this.languageIds.IndexOf(Visitor.Localization.CurrentLanguage);
        if (this.curIndex == -1)
        {
            this.curIndex = 0;
        }
        UpdateLanguageTitle();
    }

	private void OnClickClose()
    {
        this.Close();
    }

    private void OnClickLanguage()
    {
        // Wraps around: with three languages, index 2 advances to 3, exceeds Count - 1 = 2 and
        // resets to 0.
        this.curIndex++;
        if (this.curIndex > this.languageIds.Count - 1)
        {
            this.curIndex = 0;
        }
        LanguageId id = this.languageIds[this.curIndex];
        Visitor.Localization.ChangeLanguage(id);
        UpdateLanguageTitle();
    }
    private void UpdateLanguageTitle()
    {
        // The title is read from the localisation service's current language, not from
        // languageIds[curIndex].
        string title = Visitor.Localization.LanguageCfg.GetLanguageData(Visitor.Localization.CurrentLanguage).displayName;
        this.languageText.text = title;
    }
    private void MusicValueChange(float value)
    {
        Visitor.UserData.MusicVolume = value;
    }
    private void AudioValueChange(float value)
    {
        Visitor.UserData.SoundVolume = value;
    }
}
