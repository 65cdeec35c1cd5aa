using Newtonsoft.Json.Linq;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using Spine.Unity;

#if UNITY_EDITOR
using UnityEditor;
using Sirenix.OdinInspector.Editor;
#endif


public class SKSkinTrigger : SKBaseTrigger,IReNameAble
{
    [Header("SKSkinTrigger")]
    [SpineSkinName("skAnim")]
    public string turnOn;

    public bool turnOnReload;
    public bool turnOnImmediately;

    [SpineSkinName("skAnim")]
    public string turnOff;

    public bool turnOffReload;
    public bool turnOffImmediately;

    public UnityEvent onHandles;
    public UnityEvent offHandles;


    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        onHandles?.Invoke();
        SpineAnimControl.ChangeSkin(SkAnim, turnOn);
        //更新预览
        if (turnOnReload)
        {
            Reload();
        }

        if (turnOnImmediately)
        {
            UpdateImmediately();
        }
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        offHandles?.Invoke();
        SpineAnimControl.ChangeSkin(SkAnim, turnOff);
        if (turnOffReload)
        {
            Reload();
        }

        if (turnOffImmediately)
        {
            UpdateImmediately();
        }
    }

    protected override bool CanTurnOn
    {
        get
        {
            if (skAnim == null)
            {
                return false;
            }
            return base.CanTurnOn;
        }
    }

    protected override bool CanTurnOff
    {
        get
        {
            if (skAnim == null)
            {
                return false;
            }
            return base.CanTurnOff;
        }
    }

    public void ReName()
    {
        if (skAnim != null)
        {
            gameObject.name = $"SKSkinTrigger({skAnim.name}->{turnOn})";
        }
    }
}
