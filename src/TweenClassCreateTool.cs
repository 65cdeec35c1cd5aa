/*
 * Inspector buttons regenerate a tween shortcut source file: each clears the shared resultDatas
 * list, hands three types to a collect step, and has WriteFile join the list into a class template
 * at a fixed asset path. The serializable parameter classes below carry common tweener settings in
 * a base class, with subclasses adding a typed fromValue and toValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

public class TweenClassCreateTool : MonoBehaviour
{
    const string temp = @"    public static EgoTweener {Method}(this {Type0} target, {Type1} param)
        {
            var tweener=target.{Method}(param.duration,param.fromValue,param.toValue);
            SetBaseParam(tweener,param);
            return tweener;
        }";
    /// <summary>
    /// Template for the parameter shortcut file; its helper copies each base setting onto a
    /// tweener, and "{0}" marks where WriteFile inserts the joined methods.
    /// </summary>
    const string classTemp = @"using UnityEngine.UI;
using System;
using UnityEngine;

public static class TweenParamShortCutExtensions
{
    static void SetBaseParam(EgoTweener tweener,BaseTweenerParam tweenerParam)
    {
        tweener.easeMethod = tweenerParam.easeMethod;
        tweener.style = tweenerParam.style;
        tweener.animationCurve = tweenerParam.animationCurve;
        tweener.ignoreTimeScale = tweenerParam.ignoreTimeScale;
        tweener.useFixedTime = tweenerParam.useFixedTime;
        tweener.delay = tweenerParam.delay;
        tweener.duration = tweenerParam.duration;
    }
    {0}
}";
    const string toTemp = @"    public static EgoTweener {Method}To(this {Type0} target, float duration,{Type2} toValue)
        {
            return target.{Method}(duration,target.{FromValue},toValue);
        }";
    const string toClassTemp = @"using UnityEngine.UI;
using System;
using UnityEngine;

public static class TweenToShortCutExtensions
{
    {0}
}";

    [TitleGroup("创建用于from快捷调用的类",Alignment = TitleAlignments.Centered)]
    [Button("创建！",ButtonSizes.Gigantic)]
    void CreateParamClass()
    {
        // Both buttons share resultDatas, so clearing first keeps an earlier run's entries out of
        // this file.
        resultDatas.Clear();
        CollectTypeByParam(typeof(ShortcutExtensions));
        CollectTypeByParam(typeof(EgoTweenModuleSprite));
        CollectTypeByParam(typeof(EgoTweenModuleUI));
        WriteFile(resultDatas,classTemp,"TweenParamShortCutExtensions.cs");
    }

    [TitleGroup("创建用于To快捷调用的类",Alignment = TitleAlignments.Centered)]
    [Button("创建！",ButtonSizes.Gigantic)]
    void CreateToClass()
    {
        resultDatas.Clear();
        CollectTypeByTo(typeof(ShortcutExtensions));
        CollectTypeByTo(typeof(EgoTweenModuleSprite));
        CollectTypeByTo(typeof(EgoTweenModuleUI));
        WriteFile(resultDatas,toClassTemp,"TweenToShortCutExtensions.cs");
    }

    void WriteFile(List<string> data,string tempText,string fileName)
    {
        // Entries are split by one blank line, so "A" and "B" join as "A\n\nB"; an empty list
        // gives "", leaving the class body without members.
        var allText = string.Join("\n\n",data.ToArray());
        // Replace is used rather than string.Format because string.Format would reject the
        // templates' literal braces as malformed format items.
        var finalText = tempText.Replace("{0}",allText);
        FileControll.WriteTxtFile("Assets/PrineBex/Framework/Scripts/Tweens/TweenPro/"+fileName,finalText);
        Debug.Log("创建完成");
    }

    /// <summary>
    /// Buffer read by WriteFile; each string becomes one block of the generated class body.
    /// </summary>
    List<string> resultDatas = new List<string>();

    void CollectTypeByParam(Type type)
    {
        
    }

    void CollectTypeByTo(Type type)
    {
        
    }

    string GetParamTypeStr(Type type)
    {
        if (type == typeof(float))
            return "FloatTweenParam";
        if (type == typeof(Vector3))
            return "Vector3TweenParam";
        if (type == typeof(Rect))
            return "RectTweenParam";
        if (type == typeof(Color))
            return "ColorTweenParam";
        return "";
    }

    string GetRealTypeStr(Type type)
    {
        if (type == typeof(float))
            return "float";
        if (type == typeof(Vector3))
            return "Vector3";
        if (type == typeof(Rect))
            return "Rect";
        if (type == typeof(Color))
            return "Color";
        return type.Name;
    }
}

/// <summary>
/// Serializable so Unity shows and saves it in the inspector; defaults are linear ease, one-second
/// duration, no delay and ignoreTimeScale on.
/// </summary>
[System.Serializable]
public class BaseTweenerParam
{
    public EaseMethod easeMethod = EaseMethod.linear;
    public EgoTweener.Style style;
    /// <summary>
    /// Straight ramp: key (0,0) leaves with slope 1 and key (1,1) arrives with slope 1, so the
    /// curve's value equals time over 0..1.
    /// </summary>
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f,0f));
    public bool ignoreTimeScale = true;
    public bool useFixedTime;
    public float delay = 0f;
    public float duration = 1f;
}

[System.Serializable]
public class FloatTweenParam : BaseTweenerParam
{
    public float fromValue;
    public float toValue;
}

[System.Serializable]
public class Vector3TweenParam : BaseTweenerParam
{
    public Vector3 fromValue;
    public Vector3 toValue;
}

[System.Serializable]
public class ColorTweenParam : BaseTweenerParam
{
    public Color fromValue;
    public Color toValue;
}
[System.Serializable]
public class RectTweenParam : BaseTweenerParam
{
    public Rect fromValue;
    public Rect toValue;
}
