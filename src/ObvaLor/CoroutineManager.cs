using System.Collections;
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 给非MonoBehaviour的类开协程，协程挂在一个常驻物体上
    /// </summary>
    public static class CoroutineManager
    {
        private class CoroutineRunner : MonoBehaviour
        {
        }

        private static CoroutineRunner _runner;

        private static CoroutineRunner Runner
        {
            get
            {
                if (_runner == null)
                {
                    GameObject go = new GameObject("ObvaLorCoroutineManager");
                    Object.DontDestroyOnLoad(go);
                    _runner = go.AddComponent<CoroutineRunner>();
                }
                return _runner;
            }
        }

        public static Coroutine StartOneCoroutine(IEnumerator routine)
        {
            return Runner.StartCoroutine(routine);
        }

        public static void StopOneCoroutine(Coroutine coroutine)
        {
            Runner.StopCoroutine(coroutine);
        }
    }
}
