/*
 * Wraps one AudioSource and raises START, STOP and COMPLETE events. The source volume is the base
 * volume times VolumeFactor, and the base is kept so that factor changes can be applied again.
 * When a play asks for completion, a driver coroutine polls the source and raises COMPLETE once it
 * stops. A null source means the track is destroyed, and most operations then return without doing
 * anything.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// 声音轨道对象
    /// </summary>
    public class SoundTrack : EventDispatcher
    {
        public SoundTrack()
        {

        }
        public SoundTrack(AudioSource audioSource)
        {
            SetAudioSource(audioSource);
        }

        /// <summary>
        /// AudioSource组件。
        /// </summary>
        private AudioSource _audioSource;

        /// <summary>
        /// 是否完成事件(适用于不循环的语音)
        /// </summary>
        private bool _completeEvent = false;

        private Coroutine _coroutine;

        private bool _isPause = false;
        /// <summary>
        /// Base volume from the last Play, before the factor is applied; VolumeChanged multiplies
        /// it again.
        /// </summary>
        private float _volume = 1;

        private float _volumeFactor = 1;

        public void SetAudioSource(AudioSource audioSource)
        {
            _audioSource = audioSource;
        }

        public void Play(AudioClip clip, float volume = 1, bool loop = false, float pitch = 1, bool completeEvent = false)
        {
            if (IsDestroy)
            {
                return;
            }
            // The base is stored before ExchangeVolume scales the local copy, so later factor
            // changes start from the original value.
            _volume = volume;
            _audioSource.clip = clip;

            ExchangeVolume(ref volume);
            _audioSource.volume = volume;

            _audioSource.loop = loop;
            _audioSource.pitch = pitch;

            _completeEvent = completeEvent;
            _audioSource.Play();
            DispatchEvent<SoundTrack>("START", this);

            // The watcher starts after Play(), because its loop runs only while the source is
            // playing.
            CheckCompleteEvent();
        }

        public void FadeIn(float duration, TweenCallback finish)
        {
            if (IsDestroy)
            {
                return;
            }
            var volume = _audioSource.volume;
            _audioSource.volume = 0;
            // Fades from silence up to the volume the source had before this call.
            _audioSource.DOFade(volume, duration).OnComplete(finish);
        }

        public void FadeOut(float duration, TweenCallback finish)
        {
            if (IsDestroy)
            {
                return;
            }
            // The source is only faded; it keeps playing until Stop is called.
            _audioSource.DOFade(0, duration).OnComplete(finish);
        }

        public void FadeToWithFactor(float duration, float volume, TweenCallback finish)
        {
            if (IsDestroy)
            {
                return;
            }
            // The target is scaled by the factor, but _volume is not updated, so a later
            // VolumeFactor change sets the volume back to _volume times the factor.
            ExchangeVolume(ref volume);
            _audioSource.DOFade(volume, duration).OnComplete(finish);
        }

        public void FadeTo(float duration, float volume, TweenCallback finish)
        {
            if (IsDestroy)
            {
                return;
            }
            _audioSource.DOFade(volume, duration).OnComplete(finish);
        }

        /// <summary>
        /// 播放未配置音效
        /// </summary>
        /// <param name="clip"></param>
        /// <param name="volume"></param>
        public void PlayOneShot(AudioClip clip, float volume = 1)
        {
            if (IsDestroy)
            {
                return;
            }
            _audioSource.pitch = 1;
            // PlayOneShot's volume argument multiplies the source volume, so the source is set to
            // 1 to make the scaled argument the real level. No START event is raised and no
            // watcher is started.
            _audioSource.volume = 1;
            _audioSource.loop = false;
            ExchangeVolume(ref volume);
            _audioSource.PlayOneShot(clip, volume);
        }

        public void Stop()
        {
            if (IsDestroy)
            {
                return;
            }
            _isPause = false;
            RemoveCompleteCor();
            _audioSource.Stop();
            // STOP is raised before the listeners are removed, so current listeners hear it.
            DispatchEvent<SoundTrack>("STOP", this);

            // Clearing the listeners here means handlers added for this play do not hear later
            // START or COMPLETE events.
            RemoveAllEvent();
        }

        public void Pause()
        {
            if (IsDestroy)
            {
                return;
            }
            _isPause = true;
            // A paused source reports that it is not playing, so the watcher is stopped to keep it
            // from raising COMPLETE during a pause.
            RemoveCompleteCor();
            _audioSource.Pause();
        }

        public void UnPause()
        {
            if (IsDestroy)
            {
                return;
            }
            _isPause = false;
            // The source plays again before the watcher restarts, since the coroutine's first
            // check runs at once and would see a paused source as finished.
            _audioSource.UnPause();

            // The watcher restarts only if the last Play asked for completion.
            CheckCompleteEvent();
        }

        public void Mute(bool mute)
        {
            if (IsDestroy)
            {
                return;
            }
            _audioSource.mute = mute;
        }

        /// <summary>
        /// 销毁。
        /// 回收组件。
        /// </summary>
        public void Destroy()
        {
            _isPause = false;
            // Unlike Stop, this raises no STOP event. Once the source is cleared, IsDestroy is
            // true and later calls return without doing anything.
            if (_audioSource != null)
            {
                _audioSource.Stop();
            }

            RemoveCompleteCor();
            RemoveAllEvent();

            //清理数据

            _audioSource = null;
        }

        public AudioSource AudioSource => _audioSource;

        public bool IsDestroy => _audioSource == null;

        public bool IsPlaying
        {
            get
            {
                // Checked before the source, so a paused track reads as not playing. The source
                // must not be null when the pause flag is false.
                if (_isPause) return false;
                return _audioSource.isPlaying;
            }
        }

        public float VolumeFactor
        {
            get
            {
                return _volumeFactor;
            }
            set
            {
                _volumeFactor = value;

                VolumeChanged();
            }
        }

        private void ExchangeVolume(ref float volume)
        {
            volume *= VolumeFactor;
        }

        private void VolumeChanged()
        {
            // Does nothing before the first Play assigns a clip.
            if (_audioSource != null && _audioSource.clip != null)
            {
                _audioSource.volume = _volume * VolumeFactor;
            }
        }

        private void CheckCompleteEvent()
        {
            if (_completeEvent)
            {
                AddCompleteCor();
            }
        }

        /// <summary>
        /// 添加播放完成回调。
        /// </summary>
        private void AddCompleteCor()
        {
            // Stops any existing watcher first, so only one coroutine polls the source.
            RemoveCompleteCor();
            _coroutine = Visitor.Driver.StartOneCoroutine(PlayAction());
        }

        /// <summary>
        /// 移除播放完成回调。
        /// </summary>
        private void RemoveCompleteCor()
        {
            if (_coroutine != null)
            {
                Visitor.Driver.StopOneCoroutine(_coroutine);
                _coroutine = null;
            }
        }

        /// <summary>
        /// 播放函数。
        /// </summary>
        /// <returns></returns>
        IEnumerator PlayAction()
        {
            while (_audioSource.isPlaying)
            {
                yield return null;
            }
            // The handle is cleared before dispatching, so a COMPLETE listener can call Play again
            // and start a new watcher without that watcher being stopped.
            _coroutine = null;
            DispatchEvent<SoundTrack>("COMPLETE", this);
        }
    }
}
