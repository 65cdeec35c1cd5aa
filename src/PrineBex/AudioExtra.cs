using System.Collections.Generic;

namespace PrineBex
{
    /// <summary>
    /// 音频工具
    /// </summary>
    public static class AudioExtra
    {
        /// <summary>
        /// 把材质列表拼成一个键，顺序不同得到不同的键，例如 Footstep+Wood。
        /// </summary>
        public static string CombineId(IList<string> materials)
        {
            return string.Join("+", materials);
        }
    }
}
