/*
 * Asset holding an app id, company and project ids, a key and two version strings. Data loads the
 * asset named "LenovoSetting" from Resources on each access; if the asset is missing it logs an
 * error and returns null. Clone makes a shallow copy.
 */
using System;
using Sirenix.Serialization;
using Sirenix.Utilities;
using UnityEngine;

namespace PrineBex
{
    [CreateAssetMenu(menuName = "Ego/Lenovo Setting", fileName = "LenovoSetting")]
    [Serializable]
    public class LenovoSetting : BaseScriptableObject
    {
        [Tooltip("Lenovo appid，联想提供")]
        public string lenovoAppId;

        [Tooltip("企业ID不会改变")]
        public string m_Cpid = "";
        [Tooltip("项目版号ID")]
        public string m_Bizid = "";
        [Tooltip("公钥联想提供")]
        public string m_Key = "";
        [Tooltip("cversion 每次提交版本+1")]
        public string cversion = "1.0.0";
        [Tooltip("fversion 每次提交版本+1")]
        public string fversion = "1.0.0";

        public LenovoSetting Clone()
        {
            // MemberwiseClone copies each field; all of them are strings.
            return this.MemberwiseClone() as LenovoSetting;
        }

        public static LenovoSetting Data
        {
            get
            {
                LenovoSetting data = Resources.Load<LenovoSetting>("LenovoSetting");
                if (data == null)
                {
                    UnityEngine.Debug.LogError("LenovoSetting不存在");
                }
                return data;
            }
        }
    }
}
