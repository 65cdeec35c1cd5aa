/*
 * Relays editor-side notifications through static hooks. Each Internal_ or public method checks
 * whether its delegate has subscribers and, if it does, invokes it with the given arguments, so
 * callers can fire any hook safely when nothing is attached. Build paths, CSV file paths,
 * play-mode exit, debug objects, searchable popup requests and the audio and Spine window requests
 * each travel through their own delegate. No state is kept beyond the subscriber lists, and
 * handlers run synchronously in the order they subscribed.
 */
using System;
using UnityEngine;

public class EgoEditorBridge
{
    public static event BuildHandle OnPreprocessBuildHandle;

    public static event BuildHandle OnPostprocessBuildHandle;

    public static event BuildHandle OnPostGenerateGradleAndroidProject;

    public static event CSVFileChanged OnCSVFileReloadHandle;

    public static event CSVFileChanged OnCSVFileChangedHandle;

    /// <summary>
    /// OnExitedFromPlayModeHandle, OnDebugObject and OnSearchablePopupHandle are plain static
    /// fields, not events. Outside code can therefore assign or invoke them directly, and an
    /// assignment replaces every earlier subscriber.
    /// </summary>
    public static ExitedFromPlayMode OnExitedFromPlayModeHandle;

    public static DebugClassHandle OnDebugObject;

    public static SearchablePopupHandle OnSearchablePopupHandle;

    public static event OpenAudioSystemWindow OnOpenAudioSystemWindowHandle;

    public static event ErrorCheckHandle OnErrorCheckHandle;
    public static event Action<string> openSpineFileWindow;

    public static void OpenSpineFileWindow(string fileName)
    {
        // The null-conditional invoke drops the file name silently when no one subscribes, the
        // same outcome as the explicit null checks in the other relay methods.
        openSpineFileWindow?.Invoke(fileName);
    }

    public static void DebugObject(object context)
    {
        if (OnDebugObject != null)
        {
            OnDebugObject(context);
        }
    }

    public static void StartErrorCheck()
    {
        if (OnErrorCheckHandle != null)
        {
            OnErrorCheckHandle();
        }
    }

    public static void Internal_PreprocessBuild(string path)
    {
        if (OnPreprocessBuildHandle != null)
        {
            OnPreprocessBuildHandle(path);
        }
    }

    public static void Internal_PostprocessBuild(string path)
    {
        if (OnPostprocessBuildHandle != null)
        {
            OnPostprocessBuildHandle(path);
        }
    }

    public static void Internal_PostGenerateGradleAndroidProject(string path)
    {
        if (OnPostGenerateGradleAndroidProject != null)
        {
            OnPostGenerateGradleAndroidProject(path);
        }
    }

    public static void Internal_CSVFileReload(string filePath)
    {
        if (OnCSVFileReloadHandle != null)
        {
            OnCSVFileReloadHandle(filePath);
        }
    }

    public static void Internal_CSVFileChanged(string filePath)
    {
        if (OnCSVFileChangedHandle != null)
        {
            OnCSVFileChangedHandle(filePath);
        }
    }

    /// <summary>
    /// The request, including the onSelectionMade callback, is handed to the subscriber as is. This
    /// method never calls onSelectionMade itself, so with no subscriber the caller receives no
    /// selection.
    /// </summary>
    public static void Internal_ShowSearchablePopup(Rect activatorRect, string[] options, int current, Action<int> onSelectionMade)
    {
        if (OnSearchablePopupHandle != null)
        {
            OnSearchablePopupHandle(activatorRect, options, current, onSelectionMade);
        }
    }

    public static void Internal_ExitedFromPlayMode()
    {
        if (OnExitedFromPlayModeHandle != null)
        {
            OnExitedFromPlayModeHandle();
        }
    }

    public static void Internal_OpenAudioSystemWindow()
    {
        if (OnOpenAudioSystemWindowHandle != null)
        {
            OnOpenAudioSystemWindowHandle();
        }
    }
    /// <summary>
    /// delegate
    /// </summary>
    public delegate void BuildHandle(string exportPath);

    public delegate void CSVFileChanged(string filePath);

    public delegate void DebugClassHandle(object context);
    /// <summary>
    /// 检查error
    /// </summary>
    public delegate void ErrorCheckHandle();

    /// <summary>
    /// play模式结束
    /// </summary>
    public delegate void ExitedFromPlayMode();

    public delegate void OpenAudioSystemWindow();

    /// <summary>
    /// This signature is shared by the popup field and Internal_ShowSearchablePopup; current is
    /// passed alongside options and is not checked against the array here.
    /// </summary>
    public delegate void SearchablePopupHandle(Rect activatorRect, string[] options, int current, Action<int> onSelectionMade);
}
