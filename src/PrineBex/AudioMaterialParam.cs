using System;
using System.Collections.Generic;

namespace PrineBex
{
    /// <summary>
    /// 材质组合对应的音频
    /// </summary>
    [Serializable]
    public class AudioMaterialParam
    {
        /// <summary>
        /// Starts empty rather than null, so names can be added without a null check.
        /// </summary>
        public List<string> materials = new List<string>();
        public string matchAudioId;
    }
}
