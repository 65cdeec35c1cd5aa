using System.Collections.Generic;
using System.Linq;
using PrineBex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AudioTests : GameTest
    {
        // Default user volumes (UserData) and the AudioSystemSetting asset's volume factors.
        const float UserVolume = 0.6f, BreatheFactor = 0.5f, BgmFactor = 0.8f;

        public AudioTests()
        {
            Services();
        }

        [Fact]
        public void SoundIdPlaysItsClipOrAVariantOnAPooledTrackAtSoundVolumeTimesFactorAndFreesTheTrackWhenItEnds()
        {
            // A fixed seed makes the ten plays below choose the same clips on every run, covering
            // both variants.
            Random.InitState(7);
            var sound = Visitor.Audio.Sound;
            var first = sound.Play("GameEffect_breathe");
            Assert.True(first.IsPlaying);
            Assert.Equal(BreatheFactor * UserVolume, first.AudioSource.volume, 3);

            var clips = new HashSet<string> { first.AudioSource.clip.name };
            for (int i = 0; i < 9; i++) clips.Add(sound.Play("GameEffect_breathe").AudioSource.clip.name);
            Assert.Equal(new[] { "GameEffect_breathe", "GameEffect_breathe_2" }, clips.OrderBy(c => c, System.StringComparer.Ordinal));
            // Ten overlapping plays hold ten tracks at once.
            Assert.Equal(10, sound.AudioPool.ActiveCount);

            // 125 frames, which is longer than the 2 s the clips last.
            Frames(125); // the clips last 2 s
            Assert.False(first.IsPlaying);
            var next = sound.Play("GameView_OpenBag");

            Assert.Equal("GameView_OpenBag", next.AudioSource.clip.name);
            Assert.Equal(1, sound.AudioPool.ActiveCount);
            // The new play reuses a freed track: one active and nine idle, with the pool still at
            // ten.
            Assert.Equal(9, sound.AudioPool.DeactiveCount);
            Assert.Equal(10, sound.AudioPool.TotalCount);
        }

        [Fact]
        public void ATrackHeldFromCreateTrackIsNotHandedToALaterPlay()
        {
            var held = Visitor.Audio.Sound.CreateTrack();
            var played = Visitor.Audio.Sound.Play("GameView_OpenBag");
            // A track from CreateTrack is kept out of the pool's free tracks and stays active.
            Assert.NotSame(held, played);
            Assert.True(held.AudioSource.gameObject.activeSelf);
        }

        [Fact]
        public void ATrackWatchingForItsEndKeepsWatchingAfterPauseAndItsListenersHearStop()
        {
            var track = Visitor.Audio.Sound.CreateTrack();
            var events = new List<string>();
            track.AddListener<SoundTrack>("COMPLETE", t => events.Add("COMPLETE"));
            track.AddListener<SoundTrack>("STOP", t => events.Add("STOP"));
            track.Play(Visitor.Audio.RawGetter.GetClipByAudioId("GameView_OpenBag"), 1, false, 1, true);
            track.Pause();
            track.UnPause();
            Frames(2);
            Assert.True(track.IsPlaying);
            // Pausing and resuming neither ends the track nor raises COMPLETE.
            Assert.Empty(events);

            track.Stop();
            // Stop raises only STOP, never COMPLETE.
            Assert.Equal(new[] { "STOP" }, events);
        }

        [Fact]
        public void MusicPlaysFadesToAnotherIdAndStops()
        {
            var music = Visitor.Audio.Music;
            var menu = music.PlayBgm("Bgm_Menu");
            Assert.True(menu.IsPlaying);
            Assert.True(menu.AudioSource.loop);
            Assert.Equal(BgmFactor * UserVolume, menu.AudioSource.volume, 3);

            var next = music.FadeChangeBgm("Bgm_bg1", 1f, true);
            Assert.NotSame(menu, next);
            // Halfway through the one-second fade, both tracks are between 0.05 and 0.45, below
            // the full 0.48.
            Frames(30);
            Assert.InRange(menu.AudioSource.volume, 0.05f, 0.45f);
            Assert.InRange(next.AudioSource.volume, 0.05f, 0.45f);

            // By 65 frames the fade is over: the old track is stopped and deactivated, and the new
            // one is at full volume.
            Frames(35);
            Assert.False(menu.AudioSource.isPlaying);
            Assert.False(menu.AudioSource.gameObject.activeSelf);
            Assert.True(next.IsPlaying);
            Assert.Equal("Bgm_bg1", next.AudioSource.clip.name);
            Assert.Equal(BgmFactor * UserVolume, next.AudioSource.volume, 3);

            music.StopBgm();
            Assert.False(next.AudioSource.isPlaying);
        }

        [Fact]
        public void ChangingUserVolumesRescalesPlayingTracksAndIsSaved()
        {
            var sound = Visitor.Audio.Sound.Play("GameView_OpenBag");
            var bgm = Visitor.Audio.Music.PlayBgm("Bgm_Menu");

            Visitor.UserData.SoundVolume = 0.5f;
            // The sound volume leaves music untouched; music changes only with MusicVolume, to 0.8
            // × 0.25 = 0.2.
            Assert.Equal(0.5f, sound.AudioSource.volume, 3);
            Assert.Equal(BgmFactor * UserVolume, bgm.AudioSource.volume, 3);
            Visitor.UserData.MusicVolume = 0.25f;
            Assert.Equal(BgmFactor * 0.25f, bgm.AudioSource.volume, 3);

            // A new start of the player reads the saved volumes back and applies them.
            NewRun();
            // PlayerPrefs statics are reset so the volumes are read back from the saved file.
            ResetStatics(typeof(PlayerPrefs));
            Services();
            Assert.Equal(0.5f, Visitor.UserData.SoundVolume, 3);
            Assert.Equal(0.5f, Visitor.Audio.Sound.Play("GameView_OpenBag").AudioSource.volume, 3);
            Assert.Equal(BgmFactor * 0.25f, Visitor.Audio.Music.PlayBgm("Bgm_Menu").AudioSource.volume, 3);
        }

        [Fact]
        public void UnknownIdLogsAndPlaysNothing()
        {
            var errors = new List<string>();
            System.Action<LogType, string> onLog = (type, message) => { if (type == LogType.Error) errors.Add(message); };
            Debug.Logged += onLog;
            try
            {
                Assert.Null(Visitor.Audio.Sound.Play("NoSuchSound"));
                Assert.Null(Visitor.Audio.Music.PlayBgm("NoSuchMusic"));
            }
            finally
            {
                // Removed in finally so the handler does not outlive the test.
                Debug.Logged -= onLog;
            }

            Assert.Contains(errors, e => e.Contains("NoSuchSound"));
            Assert.Contains(errors, e => e.Contains("NoSuchMusic"));
            // An unknown id creates no track in the pool.
            Assert.Equal(0, Visitor.Audio.Sound.AudioPool.TotalCount);
            Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying);
        }

        [Fact]
        public void AudioTriggersPlayTheirIdsAndAMusicTriggerStopsItsTrackWhenDestroyed()
        {
            var go = new GameObject("Triggers");
            var soundTrigger = go.AddComponent<PlayAudioTrigger>();
            soundTrigger.audioId = "GameView_MothEnter";
            var musicTrigger = go.AddComponent<PlayMusicTrigger>();
            musicTrigger.audioId = "Bgm_bg3";
            // A custom track plays alongside the current music instead of replacing it.
            musicTrigger.customTrack = true;
            musicTrigger.trackName = "Ambient";
            // One frame lets the triggers start before they are turned on.
            Frames(1);
            var bgm = Visitor.Audio.Music.PlayBgm("Bgm_Menu");

            soundTrigger.TurnOn();
            musicTrigger.TurnOn();
            string[] Playing() => Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).OrderBy(n => n, System.StringComparer.Ordinal).ToArray();
            Assert.Equal(new[] { "Bgm_Menu", "Bgm_bg3", "GameView_MothEnter" }, Playing());

            Object.Destroy(go);
            Frames(1);
            // Destroying the trigger object stops only the custom music track. The one-shot sound
            // and the main music keep playing.
            Assert.Equal(new[] { "Bgm_Menu", "GameView_MothEnter" }, Playing());
            Assert.True(bgm.IsPlaying);
        }
    }
}
