using System;
using System.Collections.Generic;

namespace PrineBex
{
    /// <summary>
    /// 音频配置项
    /// </summary>
    [Serializable]
    public class AudioParam
    {
        public string audioId;
        /// <summary>
        /// 相对于Resources/Audios/的路径，不带扩展名
        /// </summary>
        public string audioPath;
        /// <summary>
        /// 随机替换的音频路径，与audioPath等概率选取
        /// </summary>
        public List<string> randomAudios = new List<string>();
        /// <summary>
        /// Both factors keep their default of 1 when left unset in serialized data.
        /// </summary>
        public float volumeFactor = 1;
        public float pitchFactor = 1;
    }
}
