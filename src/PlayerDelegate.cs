using Spine;
/// <summary>
/// 播放完成回调
/// </summary>
public delegate void PlayCompleteHandle(TrackEntry track);
