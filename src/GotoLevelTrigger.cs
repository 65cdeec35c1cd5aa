/*
 * On turn-on, fades the camera out over fadeOutDuration. When the fade ends, it turns on the
 * onFadeFinish triggers and then loads the chosen scene.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class GotoLevelTrigger : TriggerObject
{
    [SceneName]
    public string level;
    public float fadeOutDuration;
    public TriggerObject[] onFadeFinish;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        Visitor.CameraFade.FadeOut(fadeOutDuration,OnFadeFinish);
    }
    
    private void OnFadeFinish()
    {
        // These triggers run before the scene load is requested.
        EgoTool.TurnTriggers(onFadeFinish, true);
        Visitor.MonsterLevel.LoadScene(level);
    }
}
