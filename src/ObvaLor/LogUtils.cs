/*
 * Routes messages to the Unity console only when ServiceConfig.Instance.showLog is on; errors are
 * suppressed as well when it is off.
 */
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 日志
    /// </summary>
    public class LogUtils
    {
        public static void Log(string message)
        {
            if (ServiceConfig.Instance.showLog)
            {
                Debug.Log(message);
            }
        }
        public static void Log(string message, Object context)
        {
            if (ServiceConfig.Instance.showLog)
            {
                Debug.Log(message, context);
            }
        }

        public static void LogError(string message, Object context = null)
        {
            if (ServiceConfig.Instance.showLog)
            {
                Debug.LogError(message, context);
            }
        }

    }
}
