/*
 * Audio test screen that wires named buttons to the music and sound players and binds two sliders
 * to the stored sound and music volumes. Going back fades the camera from dark to light and
 * switches to the menu view. The view is fetched as a singleton built from its resource path.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleAudioView : EgoView
{
    private int _bgmIndex;

    public static ExampleAudioView Instance
    {
        // The same instance is returned on every access, keyed by the resource path passed here.
        get { return Visitor.Logic.Singleton<ExampleAudioView>("Test/TestAudioView"); }
    }

    protected override void OnBack()
    {
        base.OnBack();
        Visitor.CameraFade.DarkToLight(0.5f);
        Visitor.View.ChangeView(ExampleUIMenuView.Instance);
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();

        // Controls are looked up by their hierarchy path under this view, so renaming a child in
        // the prefab breaks the lookup.
        GetComponent<Button>("Container/BackBtn").onClick.AddListener(OnBackBtn);
        GetComponent<Button>("Container/Sound/PlayBtn").onClick.AddListener(OnPlaySoundBtn);
        GetComponent<Button>("Container/Sound/StopAllBtn").onClick.AddListener(OnStopAllSoundBtn);
        GetComponent<Button>("Container/Bgm/PlayBtn").onClick.AddListener(OnPlayBgmBtn);
        GetComponent<Button>("Container/Bgm/SwitchBtn").onClick.AddListener(OnSwitchBgmBtn);
        GetComponent<Button>("Container/Bgm/StopBtn").onClick.AddListener(OnStopBgmBtn);

        Slider soundSlider = GetComponent<Slider>("Container/SoundSlider/Slider");
        // The stored value is set before the listener is added, so this first assignment does not
        // write the volume back through OnSoundVolumeChanged.
        soundSlider.value = Visitor.UserData.SoundVolume;
        soundSlider.onValueChanged.AddListener(OnSoundVolumeChanged);

        Slider bgmSlider = GetComponent<Slider>("Container/BgmSlider/Slider");
        bgmSlider.value = Visitor.UserData.MusicVolume;
        bgmSlider.onValueChanged.AddListener(OnMusicVolumeChanged);
    }

    private void OnSoundVolumeChanged(float value)
    {
        // Every slider movement writes straight into the user data, with no separate save step in
        // this view.
        Visitor.UserData.SoundVolume = value;
    }

    private void OnMusicVolumeChanged(float value)
    {
        Visitor.UserData.MusicVolume = value;
    }

    private void OnStopBgmBtn()
    {
        Visitor.Audio.Music.StopBgm();
    }

    private void OnPlayBgmBtn()
    {
        
    }

    private void OnSwitchBgmBtn()
    {
        
    }

    private void OnPlaySoundBtn()
    {
        
    }

    private void OnStopAllSoundBtn()
    {
        Visitor.Audio.Sound.StopAll();
    }

    private void OnBackBtn()
    {
        // Routing through OnBack gives the button the same fade and view change as any other back
        // action.
        OnBack();
    }
}
