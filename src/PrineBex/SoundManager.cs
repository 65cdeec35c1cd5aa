/*
 * Plays sounds on SoundTrack objects drawn from an AudioSourcePool. Tracks that have finished and
 * are not held are returned to the pool before each new play and on AutoGC. A global volume factor
 * is applied to each track when it is spawned and pushed to all active tracks whenever it changes.
 * Tracks from CreateTrack or GetTrack stay out of automatic release until they are despawned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrineBex
{
    public class SoundManager
    {
        private AudioSourcePool _audioPool;

        /// <summary>
        /// Count passed to ReleaseWithLimitCount when AutoGC trims the pool.
        /// </summary>
        private int _poolCount;

        private float _volumeFactor = 1;

        /// <summary>
        /// Tracks handed out by CreateTrack and GetTrack; CheckRelease leaves them to their caller.
        /// </summary>
        private HashSet<SoundTrack> _heldTracks = new HashSet<SoundTrack>();

        public SoundManager(Transform parent, int poolCount = 16)
        {
            _poolCount = poolCount;
            _audioPool = new AudioSourcePool(parent);
            _audioPool.OnObjectSpawn += OnObjectSpawn;
            _audioPool.OnObjectDeSpawn += OnObjectDespawn;
        }

        private void OnObjectSpawn(SoundTrack target, TemplatePool<SoundTrack> sender)
        {
            // Each newly spawned track picks up the current global factor, so it matches the
            // tracks already playing.
            target.VolumeFactor = VolumeFactor;
        }

        private void OnObjectDespawn(SoundTrack target, TemplatePool<SoundTrack> sender)
        {
            // Every despawn, whether through ReleaseTrack, ClearTrack or StopAll, drops the track
            // from the held set, so a pooled object that is reused later is not still protected.
            _heldTracks.Remove(target);
        }

        internal void AutoGC()
        {
            CheckRelease();
            // Assets are unloaded only when the pool reports that trimming released something.
            if (_audioPool.ReleaseWithLimitCount(_poolCount))
            {
                Resources.UnloadUnusedAssets();
            }
        }
        /// <summary>
        /// 播放音效【注意：这个音效不存在回调】
        /// </summary>
        /// <param name="audioId"></param>
        /// <param name="loop"></param>
        /// <param name="trackName"></param>
        /// <returns></returns>
        public SoundTrack Play(string audioId, bool loop = false, string trackName = null)
        {
            if (string.IsNullOrEmpty(audioId))
            {
                Debug.LogError("播放音频id不能为空");
                return null;
            }
            var audioItemCfg = Visitor.Audio.RawGetter.GetAudioParam(audioId);
            if (audioItemCfg == null)
            {
                Debug.LogError("播放音频项未配置:" + audioId);
                return null;
            }
            var clip = Visitor.Audio.RawGetter.GetClipByAudioId(audioId);
            // Finished tracks return to the pool before the spawn, so their sources can be reused
            // for this sound.
            CheckRelease();
            SoundTrack track;
            if (string.IsNullOrEmpty(trackName))
            {
                track = _audioPool.Spawn();
            }
            else
            {
                track = _audioPool.Spawn(trackName);
            }
            // Volume and pitch come from the audio config, and the global factor is applied inside
            // SoundTrack.Play.
            track.Play(clip, audioItemCfg.volumeFactor, loop, audioItemCfg.pitchFactor);

            return track;
        }

        public SoundTrack Play(AudioClip clip, float volume = 1, bool loop = false)
        {
            CheckRelease();
            // This track is not held, so the first CheckRelease after it stops hands it back to
            // the pool.
            SoundTrack track = _audioPool.Spawn();
            track.Play(clip, volume, loop);

            return track;
        }

        /// <summary>
        /// The caller owns the returned track until it hands it back through ReleaseTrack;
        /// CheckRelease does not free it, playing or not.
        /// </summary>
        public SoundTrack CreateTrack()
        {
            SoundTrack track = _audioPool.Spawn();
            _heldTracks.Add(track);
            return track;
        }

        public void ReleaseTrack(SoundTrack track)
        {
            if (track != null)
            {
                // A null argument is ignored.
                _audioPool.Despawn(track);
            }
        }

        /// <summary>
        /// 获取轨道。
        /// </summary>
        public SoundTrack GetTrack(string trackName)
        {
            SoundTrack track = _audioPool.Spawn(trackName);
            _heldTracks.Add(track);
            return track;
        }

        /// <summary>
        /// 清理轨道。
        /// </summary>
        /// <param name="trackName"></param>
        public bool ClearTrack(string trackName)
        {
            return _audioPool.Despawn(trackName);

        }

        public void StopAll()
        {
            _audioPool.DespawnAllActiveObjects();
        }

        public void PauseAll()
        {
            // Paused tracks report IsPlaying as false, so a Play or AutoGC call made before
            // UnPauseAll frees any paused track that is not held.
            foreach (var track in _audioPool.ActiveObjects)
            {
                if (track != null)
                {
                    track.Pause();
                }
            }
        }

        public void UnPauseAll()
        {
            foreach (var track in _audioPool.ActiveObjects)
            {
                if (track != null)
                {
                    track.UnPause();
                }
            }
        }

        public void AutoRelease()
        {
            _audioPool.Release();
        }

        public float VolumeFactor
        {
            get
            {
                return _volumeFactor;
            }
            set
            {
                // For example, with a factor of 0.5, a track played at volume 0.8 sounds at 0.4.
                // Setting the factor back to 1 brings it to 0.8.
                _volumeFactor = value;

                VolumeChanged();
            }
        }

        private void VolumeChanged()
        {
            foreach (var track in _audioPool.ActiveObjects)
            {
                if (track != null)
                {
                    track.VolumeFactor = VolumeFactor;
                }
            }
        }

        private void CheckRelease()
        {
            // The snapshot is needed because ReleaseTrack despawns tracks and changes
            // ActiveObjects during the loop.
            SoundTrack[] activeTracks = _audioPool.ActiveObjects.ToArray();
            foreach (var track in activeTracks)
            {
                // A paused track reports IsPlaying as false, so this also releases paused tracks.
                // Tracks held from CreateTrack or GetTrack stay with their caller.
                if (track.IsPlaying == false && !_heldTracks.Contains(track))
                {
                    ReleaseTrack(track);
                }
            }
        }

        public void Destroy()
        {
            // The handlers are removed before the final despawn, so OnObjectDespawn does not run
            // for those tracks.
            _audioPool.OnObjectSpawn -= OnObjectSpawn;
            _audioPool.OnObjectDeSpawn -= OnObjectDespawn;
            _audioPool.DespawnAllActiveObjects(true);
        }

        public AudioSourcePool AudioPool => _audioPool;
    }
}
