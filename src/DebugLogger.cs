/*
 * Formats Unity console messages as a colored label followed by the message, sent through
 * Debug.unityLogger at Log, Warning or Error level, each with an overload that also passes a
 * context object.
 */
using UnityEngine;

public static class DebugLogger
{
    public static void Log(Color labelColor, string label, string message)
    {
        // ToHex output gets a leading "#" here, but the string overloads below insert the caller's
        // text as is, so a hex passed there needs its own "#".
        string hex = labelColor.ToHex();
        Debug.unityLogger.Log(LogType.Log, $"<color=#{hex}>{label}:</color>{message}");
    }
    
    public static void Log(Color labelColor, string label, string message, Object context)
    {
        string hex = labelColor.ToHex();
        Debug.unityLogger.Log(LogType.Log, $"<color=#{hex}>{label}:</color>{message}", context);
    }

    public static void Log(string hex, string label, string message)
    {
        Debug.unityLogger.Log(LogType.Log, $"<color={hex}>{label}:</color>{message}");
    }

    public static void Log(string hex, string label, string message, Object context)
    {
        Debug.unityLogger.Log(LogType.Log, $"<color={hex}>{label}:</color>{message}", context);
    }
    
    public static void LogWarning(string label, string message)
    {
        // Warnings and errors use a fixed color and wrap the label in "<!!!--" and "--!!!>" to set
        // them apart from ordinary log lines.
        Debug.unityLogger.Log(LogType.Warning, $"<color=#00ffffff><!!!--{label}--!!!>:</color>{message}");
    }
    
    public static void LogWarning(string label, string message, Object context)
    {
        Debug.unityLogger.Log(LogType.Warning, $"<color=#00ffffff><!!!--{label}--!!!>:</color>{message}", context);
    }
    
    public static void LogError(string label, string message)
    {
        Debug.unityLogger.Log(LogType.Error, $"<color=#ff0000ff><!!!--{label}--!!!>:</color>{message}");
    }
    
    public static void LogError(string label, string message, Object context)
    {
        Debug.unityLogger.Log(LogType.Error, $"<color=#ff0000ff><!!!--{label}--!!!>:</color>{message}", context);
    }
}
