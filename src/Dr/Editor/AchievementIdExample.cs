using UnityEngine;

namespace Dr.Editor
{
    /// <summary>
    /// 对应AchievementVO的Id
    /// </summary>
    public class AchievementIdExample : MonoBehaviour
    {
        /// <summary>
        /// 对应AchievementVO的Id
        /// </summary>
        [OpenVOConfig(typeof(AchievementCfg))]
        public string achievementId;
    }
}
