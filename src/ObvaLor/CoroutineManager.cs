using System.Collections;
using PrineBex;
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 给非MonoBehaviour的类开协程，交给框架的常驻协程驱动 DriverManager
    /// </summary>
    public static class CoroutineManager
    {
        /// <summary>
        /// Keep the returned handle, because StopOneCoroutine needs it to stop the coroutine.
        /// </summary>
        public static Coroutine StartOneCoroutine(IEnumerator routine)
        {
            return DriverManager.Instance.StartOneCoroutine(routine);
        }

        public static void StopOneCoroutine(Coroutine coroutine)
        {
            DriverManager.Instance.StopOneCoroutine(coroutine);
        }
    }
}
