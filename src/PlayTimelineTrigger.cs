/*
 * Runs onHandles and then plays the director on turn-on. onFinishHandles runs whenever the
 * director stops while this component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;

public class PlayTimelineTrigger : TriggerObject
{
    public PlayableDirector director;
    public UnityEvent onHandles;
    public UnityEvent onFinishHandles;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Subscribed only while enabled, so a stop that happens while disabled does not raise
        // onFinishHandles.
        director.stopped += OnTimelineStop;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        director.stopped -= OnTimelineStop;
    }

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        onHandles?.Invoke();
        director.Play();
    }
    private void OnTimelineStop(PlayableDirector stoppedDirector)
    {
        onFinishHandles?.Invoke();
    }
}
