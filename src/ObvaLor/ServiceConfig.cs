using System.Collections.Generic;
using UnityEngine;

namespace ObvaLor
{
    /// <summary>
    /// 服务配置：服务地址、项目名、不需要token的接口、日志开关
    /// </summary>
    [CreateAssetMenu(fileName = "ServiceConfig", menuName = "SOLRIVAN/Service Config")]
    public class ServiceConfig : ScriptableObject
    {
        [Header("服务地址")]
        public string Url = "";

        [Header("项目名(需要后端注册)")]
        public string projectName = "";

        /// <summary>
        /// Entries are compared exactly with the method name passed to PostData.
        /// </summary>
        [Header("不需要token的接口")]
        public List<string> ignoreTokenMethods = new List<string>();

        [Header("打印日志")]
        public bool showLog = true;

        private static ServiceConfig instance;

        /// <summary>
        /// 第一次访问时从 Resources/ServiceConfig 加载
        /// </summary>
        public static ServiceConfig Instance
        {
            get
            {
                if (instance == null)
                {
                    // Needs an asset named ServiceConfig in a Resources folder; without it
                    // Instance stays null and loading is retried on each access.
                    instance = Resources.Load<ServiceConfig>("ServiceConfig");
                }
                return instance;
            }
        }
    }
}
