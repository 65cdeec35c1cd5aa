using DG.Tweening;
using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// 背景音乐管理：每首音乐占一条命名轨道，默认使用背景音乐轨道
    /// </summary>
    public class MusicManager
    {
        private const string BgmTrackName = "_Bgm_";

        /// <summary>
        /// The track pool and the volume factor pushed to its tracks. Its Play and AutoGC are not
        /// used: they free the tracks Play spawned once not playing, paused ones too, and music
        /// keeps paused tracks.
        /// </summary>
        private SoundManager _tracks;

        private int _poolCount;

        public MusicManager(Transform parent, int poolCount = 4)
        {
            _poolCount = poolCount;
            _tracks = new SoundManager(parent, poolCount);
        }

        /// <summary>
        /// Only idle tracks beyond the pool count are destroyed. Active tracks stay, even paused or
        /// finished ones, until their music is stopped.
        /// </summary>
        internal void AutoGC()
        {
            if (_tracks.AudioPool.ReleaseWithLimitCount(_poolCount))
            {
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        /// 在指定轨道上播放音乐，轨道上正在播放的音乐被替换
        /// </summary>
        public SoundTrack Play(string audioId, bool loop, string trackName)
        {
            if (string.IsNullOrEmpty(audioId))
            {
                Debug.LogError("播放音乐id不能为空");
                return null;
            }
            var audioItemCfg = Visitor.Audio.RawGetter.GetAudioParam(audioId);
            if (audioItemCfg == null)
            {
                Debug.LogError("播放音乐项未配置:" + audioId);
                return null;
            }
            var clip = Visitor.Audio.RawGetter.GetClipByAudioId(audioId);
            SoundTrack track = _tracks.GetTrack(trackName);
            // A fade still running on this track would keep changing the new music's volume.
            track.AudioSource.DOKill();
            track.Play(clip, audioItemCfg.volumeFactor, loop, audioItemCfg.pitchFactor);

            return track;
        }

        /// <summary>
        /// 播放循环的背景音乐
        /// </summary>
        public SoundTrack PlayBgm(string audioId)
        {
            return Play(audioId, true, BgmTrackName);
        }

        /// <summary>
        /// The playing background music is unbound from the background track and fades out on its
        /// own track, while the new music fades in on a fresh one.
        /// </summary>
        public SoundTrack FadeChangeBgm(string audioId, float duration, bool loop)
        {
            if (_tracks.AudioPool.ContainsKey(BgmTrackName))
            {
                SoundTrack oldTrack = _tracks.GetTrack(BgmTrackName);
                _tracks.AudioPool.CleanKeyObject(BgmTrackName);
                oldTrack.AudioSource.DOKill();
                oldTrack.FadeOut(duration, () => _tracks.ReleaseTrack(oldTrack));
            }

            SoundTrack track = Play(audioId, loop, BgmTrackName);
            if (track != null)
            {
                track.FadeIn(duration, null);
            }

            return track;
        }

        /// <summary>
        /// 背景音乐音量渐变到volume（乘以音乐音量）
        /// </summary>
        public void FadeBgmVolumeTo(float duration, float volume)
        {
            if (_tracks.AudioPool.ContainsKey(BgmTrackName))
            {
                SoundTrack track = _tracks.GetTrack(BgmTrackName);
                track.AudioSource.DOKill();
                track.FadeToWithFactor(duration, volume, null);
            }
        }

        public void StopBgm()
        {
            StopBgm(BgmTrackName);
        }

        /// <summary>
        /// 停止指定轨道的音乐并回收轨道
        /// </summary>
        public void StopBgm(string trackName)
        {
            if (_tracks.AudioPool.ContainsKey(trackName))
            {
                SoundTrack track = _tracks.GetTrack(trackName);
                track.AudioSource.DOKill();
                _tracks.ReleaseTrack(track);
            }
        }

        public void AutoRelease()
        {
            _tracks.AutoRelease();
        }

        /// <summary>
        /// 音乐音量，作用于所有轨道（包括之后生成的）
        /// </summary>
        public float VolumeFactor
        {
            get
            {
                return _tracks.VolumeFactor;
            }
            set
            {
                _tracks.VolumeFactor = value;
            }
        }
    }
}
