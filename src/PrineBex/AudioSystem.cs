/*
 * Creates the audio root that survives scene loads, with "Audio" and "Music" children. It owns the
 * sound manager, the music manager and the raw getter. The constructor reads the settings asset
 * once, builds the getter index before the managers, and registers listeners last so the first
 * volume push finds both managers already built. After that, per-frame updates trigger periodic
 * AutoGC. Low-memory events trigger AutoRelease, and user-data events keep each manager's
 * VolumeFactor in step with the saved volumes.
 */
using UnityEngine;

namespace PrineBex
{
    public class AudioSystem
    {
        /// <summary>
        /// Project folder that HelpText points users to; SoundResPath is the same folder relative
        /// to Resources.
        /// </summary>
        public const string SoundFolderPath = "Assets/Game/Resources/Audios/";
        public const string SoundResPath = "Audios/";

        private SoundManager _soundManager;
        private MusicManager _musicManager;
        private AudioRawGetter _rawGetter;

        //帧数设置
        private int gcFrameRate = 300;

        public AudioSystem()
        {
            AudioSystemSetting setting = AudioSystemSetting.Instance;
            //帧数设置
            gcFrameRate = setting.gcFrameRate;
            //生成根节点
            GameObject root = new GameObject("_AudioSystem_");
            // Only the root is marked; the Audio and Music children survive scene changes because
            // they are parented to it.
            GameObject.DontDestroyOnLoad(root);

            GameObject Sound = new GameObject("Audio");
            Sound.transform.SetParent(root.transform);

            GameObject Music = new GameObject("Music");
            Music.transform.SetParent(root.transform);

            _rawGetter = new AudioRawGetter();
            _rawGetter.Init();

            _soundManager = new SoundManager(Sound.transform, setting.maxSoundPool);
            _musicManager = new MusicManager(Music.transform, setting.maxMusicPool);

            InitListener();
        }

        private void InitListener()
        {
            Visitor.Driver.AddFrameUpdate(Update);
            Visitor.GameCenter.AddListener("LOW_MEMORY", OnLowMemory);

            Visitor.UserData.AddListener("SOUND_VOLUME_CHANGED", OnSoundVolumeChange);
            Visitor.UserData.AddListener("MUSIC_VOLUME_CHANGED", OnMusicVolumeChange);

            // Applies the stored volumes once at startup, because the change events only fire on
            // later edits.
            UpdateSoundVolume();
            UpdateMusicVolume();
        }

        private void OnSoundVolumeChange()
        {
            UpdateSoundVolume();
        }

        private void OnMusicVolumeChange()
        {
            UpdateMusicVolume();
        }

        private void UpdateSoundVolume()
        {
            _soundManager.VolumeFactor = Visitor.UserData.SoundVolume;
        }

        private void UpdateMusicVolume()
        {
            _musicManager.VolumeFactor = Visitor.UserData.MusicVolume;
        }

        private void OnLowMemory()
        {
            _soundManager.AutoRelease();
            _musicManager.AutoRelease();
        }

        private void Update()
        {
            // With the default 300 this runs on frames 300, 600 and so on. The value must be
            // non-zero, or the modulo throws DivideByZeroException.
            if (Time.frameCount % gcFrameRate == 0)
            {
                _soundManager.AutoGC();
                _musicManager.AutoGC();
            }
        }

        public SoundManager Sound
        {
            get { return _soundManager; }
        }

        public MusicManager Music
        {
            get { return _musicManager; }
        }

        public AudioRawGetter RawGetter
        {
            get { return _rawGetter; }
        }
    }
}
