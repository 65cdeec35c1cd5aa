/*
 * Provides device and screen-shape checks; a screen counts as full-display when its long side over
 * its short side exceeds the ratio constant.
 */
using System;
using DG.Tweening;
using Spine.Unity;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public static class EgoUtils
{
    private const float fullDisplayAspectRatio = 1.86f;

    public static bool IsIPhoneX()
    {
        string deviceModel = SystemInfo.deviceModel;
        if (deviceModel.Contains("iPhone10,3") || deviceModel.Contains("iPhone10,6"))    //分别为iPhone X GSM版和CDMA版
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool IsFullDisplay()
    {
        float height = Screen.height;
        float width = Screen.width;
        // Orientation is ignored: 1920x1080 gives about 1.78 and returns false, while 2436x1125
        // gives about 2.17 and returns true.
        bool swapped = width > height;
        float max = swapped ? width : height;
        float min = swapped ? height : width;
        return max * 1f / min > fullDisplayAspectRatio;
    }
}
