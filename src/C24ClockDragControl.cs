/*
 * Turns a circular drag into a clock time and shows it with two hands. Each drag starts a looping
 * tick sound and remembers the hour. Every move step adds the base's count to that hour and reads
 * the minutes off the drag angle. The drag end stops the sound and sends the time tuple up the
 * hierarchy as TryUnlock, and Recover puts the hands back at the default time.
 */
using UnityEngine;

public class C24ClockDragControl : EgoDragAround
{
    public Transform hourStick;
    public Transform mimutesStick;

    public int defaultHour;
    public int defaultMinutes;

    /// <summary>
    /// These give 30 degrees per hour and 6 per minute; the hands use negated angles so they turn
    /// clockwise around Z.
    /// </summary>
    const float hoursToDegrees = 360f / 12f;
    const float minutesToDegrees = 360f / 60f;

    int curHour;
    int curMinutes;
    int cacheHour;
    AudioClip _audioClip;            //秒针走动的音效
    PrineBex.SoundTrack _soundTrack;  //秒针走动的track

    protected override void OnAwake()
    {
        base.OnAwake();
        _audioClip = Visitor.Audio.RawGetter.GetClipByAudioId("C24_ClockRunning");
    }
    public void Recover()
    {
        UpdateClock(defaultHour, defaultMinutes);
    }
    protected override void OnDragAngleBeginHandle(float angle, int count)
    {
        base.OnDragAngleBeginHandle(angle, count);
        // Hours during this drag are counted from this value, so the hour only changes by the
        // count reported in later moves.
        cacheHour = curHour;
        _soundTrack = Visitor.Audio.Sound.Play(_audioClip,1,true);
    }
    protected override void OnDragAngleMoveHandle(float angle, int count)
    {
        base.OnDragAngleMoveHandle(angle, count);
        if (angle == 0)
            return;
        angle = EgoTool.RotationBetween360(-angle);
        int hour = cacheHour + count;
        // Example: an angle of 90 after RotationBetween360 gives 90 / 6 = 15 minutes.
        int minutes = (int)(angle / minutesToDegrees);
        UpdateClock(hour, minutes);
    }
    protected override void OnDragAngleEndHandle(float angle, int count)
    {
        base.OnDragAngleEndHandle(angle, count);
        _soundTrack.Stop();  //停止秒针走动声音
        SendMessageUpwards("TryUnlock", (curHour, curMinutes), SendMessageOptions.DontRequireReceiver);
    }

    public void UpdateClock(int hour, int minutes)
    {

        curHour = hour;
        curMinutes = minutes;
        ChangeHour(hour, minutes);
        ChangeMinutes(minutes);
    }

    void ChangeHour(int hour, int minutes)
    {
        // Example: hour 3 at 30 minutes gives 3 * -30 + 0.5 * -30 = -105 degrees, halfway between
        // 3 and 4.
        float root = hour * -hoursToDegrees;
        float offset = (minutes / 60f) * -hoursToDegrees;
        hourStick.SetLocalAngleZ(root + offset);
    }

    void ChangeMinutes(int minutes)
    {
        mimutesStick.SetLocalAngleZ(minutes * -minutesToDegrees);
    }

    public int CurrentHour
    {
        get
        {
            return curHour % 12;
        }
    }
    public int CurrentMinutes
    {
        get
        {
            return curMinutes;
        }
    }

    protected override float CurrentAngle
    {
        get
        {
            return EgoTool.RotationBetween360(curMinutes * -minutesToDegrees);
        }
    }
}
