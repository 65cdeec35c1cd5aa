/*
 * Runs the display settings panel. It fills a resolution switch and a screen mode switch from
 * fixed tables, shows the current mode and vsync state in the controls, and applies changes
 * through Screen.SetResolution. A change on either switch calls one shared routine that also reads
 * the other switch's current index, so resolution and mode are applied as a pair. After each
 * applied change the camera and canvas adaption objects are told to update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DisplayModule --> 分辨率设置、屏幕模式设置、垂直同步
/// </summary>
public class DisplayModule : BaseObject
{
    /// <summary>
    /// Widths rise strictly down this list, so the width filter in OnAwake keeps a prefix of it and
    /// a resolution switch index can be used directly as an index here.
    /// </summary>
    private static readonly List<Vector2> PreResolution = new List<Vector2>
    {
        new(800, 600),
        new(1280, 720),
        new(1366, 768),
        new(1920, 1080),
        new(2560, 1440),
        new(3840, 2160),
    };

    /// <summary>
    /// Parallel to PreScreenMode by position, so one switch index selects both the label and the
    /// mode.
    /// </summary>
    private static readonly string [] PreScreenModeName = 
    {
        "ExclusiveFullScreen",
        "FullScreenWindow",
        "Windowed",
    };
    
    private static readonly FullScreenMode[] PreScreenMode =
    {
        FullScreenMode.ExclusiveFullScreen,
        FullScreenMode.FullScreenWindow,
        FullScreenMode.Windowed,
    };
    
    private Display _display;

    public SwitchBox resolutionSwitch;

    public SwitchBox screenModeSwitch;

    public Toggle vsyncToggle;

    protected override void OnAwake()
    {
        base.OnAwake();
        _display = Display.main;
        screenModeSwitch.SetOptions(PreScreenModeName);
        // MaximizedWindow is absent from PreScreenMode, so when it is the current mode this yields
        // -1, which is handed on to the switch as is.
        screenModeSwitch.SetOptionIndex(Array.IndexOf(PreScreenMode, Screen.fullScreenMode));
        List<string> resolutionOptionList = new List<string>();
        foreach (var value in PreResolution)
        {
            // Example: on a 1600-wide display only the first three entries pass, up to 1366x768.
            if (value.x <= _display.systemWidth)
            {
                resolutionOptionList.Add($"{value.x}_{value.y}");
            }
        }
        // Vector2 equality is exact, so only a native size listed in PreResolution matches. Any
        // other size falls back to the 1920x1080 entry, or to the widest option on a narrower display.
        int resolutionIndex = PreResolution.IndexOf(new Vector2(_display.systemWidth, _display.systemHeight));
        if (resolutionIndex == -1)
        {
            // Worked case: a 1600x900 display is not listed, so this takes Min(3, 2) = 2 and
            // selects 1366x768.
            resolutionIndex = Mathf.Min(PreResolution.IndexOf(new Vector2(1920, 1080)), resolutionOptionList.Count - 1);
        }

        resolutionSwitch.SetOptions(resolutionOptionList);
        resolutionSwitch.SetOptionIndex(resolutionIndex);
        // Any vSyncCount other than 1, such as 2, shows the toggle as off.
        vsyncToggle.isOn = QualitySettings.vSyncCount == 1;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Handlers are attached only here, so switch events raised before this, such as those from
        // the SetOptionIndex calls in OnAwake, apply nothing.
        resolutionSwitch.onValueChange += OnResolutionChanged;
        screenModeSwitch.onValueChange += OnScreenModeChanged;
        vsyncToggle.onValueChanged.AddListener(OnVSyncChanged);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        vsyncToggle.onValueChanged.RemoveListener(OnVSyncChanged);
        screenModeSwitch.onValueChange -= OnScreenModeChanged;
        resolutionSwitch.onValueChange -= OnResolutionChanged;
    }

    private void OnResolutionChanged(int index, string value)
    {
        InnerSetResolution(index, screenModeSwitch.GetOptionIndex());
    }

    private void OnScreenModeChanged(int index, string value)
    {
        InnerSetResolution(resolutionSwitch.GetOptionIndex(), index);
    }

    private void OnVSyncChanged(bool isOn)
    {
        QualitySettings.vSyncCount = isOn ? 1 : 0;
    }

    private void InnerSetResolution(int resolutionIndex, int screenModeIndex)
    {
        FullScreenMode screenMode = PreScreenMode[screenModeIndex];
        int width;
        int height;
        switch (screenMode)
        {
            case FullScreenMode.ExclusiveFullScreen:
            case FullScreenMode.Windowed:
                width = (int)PreResolution[resolutionIndex].x;
                height = (int)PreResolution[resolutionIndex].y;
                break;
            // Borderless fullscreen ignores the chosen resolution and uses the display's native
            // size.
            case FullScreenMode.FullScreenWindow:
                width = _display.systemWidth;
                height = _display.systemHeight;
                break;
            case FullScreenMode.MaximizedWindow:
            default:
                return;
        }
        Screen.SetResolution(width, height, screenMode);
        Visitor.Adaption.cameraAdaption.UpdateAdapt();
        Visitor.Adaption.canvasAdaption.UpdateScale();
    }
}
