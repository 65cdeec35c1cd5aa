/*
 * Plays a VideoPlayer clip on turn-on and prepares it first when needed. If the clip is not ready,
 * TurnOnHandle calls Prepare, sets _playOnPrepareCompleted and starts a 2 s timeout.
 * PrepareCompleted marks the clip ready, stops the timeout and plays if still asked to. onFinish
 * is raised through PlayEnd when the clip ends, when the player reports an error, or when the
 * timeout expires.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;

public class PlayVideoTrigger : TriggerObject
{
    public VideoPlayer videoPlayer;
    public UnityEvent onFinish;
    private bool _prepareCompleted;
    private bool _playOnPrepareCompleted;


    protected override void OnAwake()
    {
        base.OnAwake();
        // Handlers are added in OnAwake and removed in OnDestroy, so they stay attached while the
        // object is disabled.
        videoPlayer.prepareCompleted += PrepareCompleted;
        // loopPointReached marks the end of the clip, and for a looping clip each pass.
        videoPlayer.loopPointReached += EndReached;
        videoPlayer.errorReceived += PlayVideoError;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        videoPlayer.prepareCompleted -= PrepareCompleted;
        videoPlayer.loopPointReached -= EndReached;
        videoPlayer.errorReceived -= PlayVideoError;
    }

    private void PlayVideoError(VideoPlayer videoPlayer, string message)
    {
        Debug.LogWarning("[VideoPlayer] Play Movie Error: " + message);
        PlayEnd();
    }

    private void EndReached(VideoPlayer vp) => PlayEnd();

    private void PlayEnd()
    {
        if (onFinish != null)
        {
            onFinish.Invoke();
        }
    }

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        if (videoPlayer != null)
        {
            // Once prepared, later turn-ons play at once without preparing again.
            if (_prepareCompleted)
            {
                DebugLogger.Log("#00ff0b", "视频已准备完成,可以播放", videoPlayer.clip.name ?? "");
                videoPlayer.Play();
                return;
            }
            DebugLogger.Log("#ff4e00", "视频未准备完成", videoPlayer.clip.name ?? "");
            videoPlayer.Prepare();
            _playOnPrepareCompleted = true;
            // A realtime wait, so the timeout still runs when Time.timeScale is 0.
            StartCoroutine(LoadingTimeOut(2f));
        }
    }
    private void PrepareCompleted(VideoPlayer source)
    {
        DebugLogger.Log("#00ff0b", "视频准备完成", videoPlayer.clip.name ?? "");
        _prepareCompleted = true;
        videoPlayer = source;
        // This stops every coroutine on this component, here the timeout, so onFinish is not
        // raised for a video that prepared in time.
        StopAllCoroutines();
        if (_playOnPrepareCompleted) videoPlayer.Play();
    }
    private IEnumerator LoadingTimeOut(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        DebugLogger.Log("#ff4e00"," 视频准备已超时",videoPlayer.clip.name ?? "");
        // The trigger is finished, so a preparation that completes later does not start the video.
        _playOnPrepareCompleted = false;
        PlayEnd();
    }
}
