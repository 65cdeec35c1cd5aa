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
            // The level saved on entering it is loaded again; with none saved the caller shows its
            // first view instead.
            string level = Visitor.GameSaveData.CurrentLevel;
            if (string.IsNullOrEmpty(level))
            {
                return false;
            }
            Visitor.Level.LoadScene(level);
            return true;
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
