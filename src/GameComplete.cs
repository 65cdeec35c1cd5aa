/*
 * A delay of backTime after enabling starts the end sequence. It deletes the default save file
 * when clearSaveDate is set, then fades the camera and the music out over fadeOutDuration. When
 * the camera fade finishes, it calls TurnTriggers with true, stops all sounds and goes back to the
 * menu.
 */
using PrineBex.Event;
using UnityEngine;


public class GameComplete : BaseObject
{
    public float backTime = 1f;
    public float fadeOutDuration = 2.0f;
    public TriggerObject[] triggers;
    public bool clearSaveDate = true;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Clears any pending call first, so enabling again does not queue a second return.
        CancelInvoke("TriggerBackToMenu");
        Invoke("TriggerBackToMenu", backTime);
    }

    protected override void OnDisable()
    {
        // Disabling before backTime elapses stops the end sequence from starting.
        CancelInvoke("TriggerBackToMenu");
    }

    private void TriggerBackToMenu()
    {
        if(clearSaveDate)
        {
            Visitor.SaveData.Default.DeleteSaveFile();
        }
        Visitor.CameraFade.FadeOut(fadeOutDuration, OnFadeFinish);
        Visitor.Audio.Music.FadeBgmVolumeTo(fadeOutDuration, 0);
    }

    private void OnFadeFinish()
    {
        EgoTool.TurnTriggers(triggers, true);
        Visitor.Audio.Sound.StopAll();
        Visitor.Level.BackToMenu();
    }
}
