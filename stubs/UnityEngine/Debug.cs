// Stand-in for Unity's Debug and its logger: messages go to the console.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity also has Assert, with the value 1. This stub leaves it out, so no message here ever
    /// carries that type.
    /// </summary>
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger
    {
        void Log(LogType logType, object message);
        void Log(LogType logType, object message, Object context);
    }

    public sealed class Logger : ILogger
    {
        public void Log(LogType logType, object message) => Log(logType, message, null);

        public void Log(LogType logType, object message, Object context)
        {
            string line = $"[{logType}] {message}";
            if (logType == LogType.Log) Console.Out.WriteLine(line); else Console.Error.WriteLine(line);
            Debug.Raise(logType, message?.ToString());
        }
    }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();

        /// <summary>Raised for every message written, so that a host can watch the log.</summary>
        public static event Action<LogType, string> Logged;

        internal static void Raise(LogType type, string message) => Logged?.Invoke(type, message);

        public static void Log(object message) => unityLogger.Log(LogType.Log, message);
        public static void Log(object message, Object context) => unityLogger.Log(LogType.Log, message, context);
        public static void LogWarning(object message) => unityLogger.Log(LogType.Warning, message);
        public static void LogError(object message) => unityLogger.Log(LogType.Error, message);
        public static void LogError(object message, Object context) => unityLogger.Log(LogType.Error, message, context);
        public static void LogException(Exception exception, Object context) => unityLogger.Log(LogType.Exception, exception, context);
    }
}
