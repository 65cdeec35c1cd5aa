/*
 * Button panel for one music track: Play starts the configured audio id on the configured track
 * name and keeps the returned SoundTrack. Stop, Pause and UnPause act on that kept track.
 */
using PrineBex;
using UnityEngine;
using UnityEngine.UI;

public class ExampleBgmLogic : EgoComponent
{
    private string _audioId;
    private string _trackName;
    /// <summary>
    /// Null until Play is first pressed, so Stop, Pause and UnPause do nothing before then.
    /// </summary>
    private SoundTrack _soundTrack;

    public ExampleBgmLogic(string audioId, string trackName)
    {
        _audioId = audioId;
        _trackName = trackName;
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        AddBtnListener("PlayBtn", OnPlayBtn);
        AddBtnListener("StopBtn", OnStopBtn);
        AddBtnListener("PauseBtn", OnPauseBtn);
        AddBtnListener("UnPauseBtn", OnUnPauseBtn);
    }

    private void OnPlayBtn()
    {
        // Each press replaces the kept reference, so later buttons only reach the most recently
        // started track.
        _soundTrack = Visitor.Audio.Music.Play(_audioId, true, _trackName);
    }

    private void OnStopBtn()
    {
        if (_soundTrack != null)
        {
            _soundTrack.Stop();
        }
    }

    private void OnPauseBtn()
    {
        if (_soundTrack != null)
        {
            _soundTrack.Pause();
        }
    }

    private void OnUnPauseBtn()
    {
        if (_soundTrack != null)
        {
            _soundTrack.UnPause();
        }
    }

    private void AddBtnListener(string btnPath, UnityEngine.Events.UnityAction action)
    {
        // The button path is resolved relative to this component's object.
        GetComponent<Button>(btnPath).onClick.AddListener(action);
    }
}
