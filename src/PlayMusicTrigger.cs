/*
 * Starts a music track when the trigger turns on and stops it when it turns off, choosing between
 * a named track and the default background music.
 */
using UnityEngine;
    public class PlayMusicTrigger : TriggerObject
    {
        [AudioId]
        public string audioId;

        public bool customTrack;
        public string trackName;

        protected override void TurnOnHandle()
        {
            base.TurnOnHandle();
            if (!string.IsNullOrEmpty(audioId))
            {
                // The custom track is used only when customTrack is set and trackName is
                // non-empty; otherwise playback falls back to PlayBgm, so an empty name behaves
                // like customTrack off.
                if (customTrack && !string.IsNullOrEmpty(trackName))
                {
                    Visitor.Audio.Music.Play(audioId,true,trackName);
                }
                else
                {
                    Visitor.Audio.Music.PlayBgm(audioId);
                }
            }
        }

        protected override void TurnOffHandle()
        {
            base.TurnOffHandle();
            // Stopping does not check audioId, so turning off stops the chosen track even when
            // nothing was started.
            if (customTrack && !string.IsNullOrEmpty(trackName))
            {
                Visitor.Audio.Music.StopBgm(trackName);
            }
            else
            {
                Visitor.Audio.Music.StopBgm();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Turning off on destroy keeps music this object started from playing on after it is
            // gone.
            if (IsTurnOn)
            {
                TurnOff();
            }
        }
    }
