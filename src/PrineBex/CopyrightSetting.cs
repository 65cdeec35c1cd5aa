using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// boot设置界面
    /// </summary>
    [Serializable]
    public class CopyrightSetting
    {
        [Tooltip("版权保护模式")]
        public bool protectionMode;
        public CopyrightMode copyrightMode;

        #region local设置
        [Tooltip("是否显示水印")]
        public bool showCopyright = true;
        [Tooltip("是否强制过期")]
        public bool forceExpire;
        [Tooltip("过期天数")]
        public float expiredDay = 30;
        public Color copyrightColor = Color.red;
        public string copyright = "Copyright©prinebex(Beta version)";
        public string expireDesc = "Beta版本已过期~";
        private bool CopyrightNoShow { get { return !showCopyright; } }
        #endregion

        #region network设置
        [Tooltip("打包的平台名称，与networkDatas对应")]
        public string buildPlatformName;
        [Tooltip("鉴权地址")]
        public string authorityPath = "https://server.example/api/getTaskTimingIsValid";
        /// <summary>
        /// The default list holds one entry of placeholder text.
        /// </summary>
        public List<NetworkData> networkDatas = new List<NetworkData>() { new NetworkData("自定义渠道名称", "公司后台创建ID") };
        [Serializable]
        public struct NetworkData
        {
            public string buildPlatform;
            public string id;
            public NetworkData(string buildPlatform, string id)
            {
                this.buildPlatform = buildPlatform;
                this.id = id;
            }
        }
        #endregion

        /// <summary>
        /// copyright模式
        /// </summary>
        public enum CopyrightMode { Local, Network }

        /// <summary>
        /// Any mode other than Local, which today means only Network, goes to the network
        /// protection.
        /// </summary>
        public void Init()
        {
            if (protectionMode)
            {
                if (copyrightMode == CopyrightMode.Local)
                    CopyrightProtectionLocal.Instance.Init(this);
                else
                    CopyrightProtectionNetwork.Instance.Init(this);
            }
        }
        private bool IsNetwork
        {
            get
            {
                return copyrightMode == CopyrightMode.Network;
            }
        }
    }
}
