/*
 * On turn-on, plays the configured sound id through the shared audio service; an empty id plays
 * nothing.
 */
using UnityEngine;
/// <summary>
/// 播放音乐
/// </summary>
public class PlayAudioTrigger : TriggerObject
{
	/// <summary>
	/// 音乐
	/// </summary>
	[AudioId]
	public string audioId;

	protected override void TurnOnHandle()
	{
		base.TurnOnHandle();
		if (!string.IsNullOrEmpty(audioId))
		{
			Visitor.Audio.Sound.Play(audioId);
		}
	}
}
