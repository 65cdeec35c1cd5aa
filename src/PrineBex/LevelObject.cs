using UnityEngine;

namespace PrineBex
{
    public class LevelObject : MonoBehaviour
    {
        [Header("Other")]

        public GameObject fakeObj;

        private static string waitingSceneName;

        protected virtual void Awake()
        {


            if (fakeObj != null)
            {
                fakeObj.SetActive(false);
            }

            // The framework check runs only when the component and its object are active.
            if (isActiveAndEnabled)
            {
                CheckFramework();
            }
        }

        protected virtual void Start()
        {
        }

        private static void CheckFramework()
        {
        }

        /// <summary>
        /// 重新刷新当前场景
        /// </summary>
        public static bool ReloadLevel()
        {
            return false;
        }

        /// <summary>
        /// 清除等待进入场景名字
        /// </summary>
        public static void CleanWaitingSceneName()
        {
            // Clears the name shared by every LevelObject, since the field is static.
            waitingSceneName = "";
        }

        public static string WaitingSceneName => waitingSceneName;
    }
}
