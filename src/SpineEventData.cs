/*
 * Plain data for one Spine event: its name, typed values and audio settings, handed to animation
 * event listeners such as SpineAudioListener and SpineEventHandler.
 */
using Newtonsoft.Json;

/// <summary>
/// spine事件
/// </summary>
public class SpineEventData
{
    public string eventName;
    public int intValue;
    public float floatValue;
    public string stringValue;
    public string audioPath;
    public float audioVolume;
    public float audioBalanace;
}
