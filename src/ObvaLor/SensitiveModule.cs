using System;

namespace ObvaLor
{
    /// <summary>
    /// Both responses derive from SuccessResponse and add their own data object parsed from the
    /// body.
    /// </summary>
    public class CheckSensitiveResponse : SuccessResponse
    {
        [Serializable]
        public class Data
        {
            /// <summary>
            /// 是否含有敏感词
            /// </summary>
            public bool isDirty;
        }
        public Data data;
    }

    public class ReplaceSensitiveResponse : SuccessResponse
    {
        [Serializable]
        public class Data
        {
            /// <summary>
            /// 是否含有敏感词
            /// </summary>
            public bool isDirty;

            /// <summary>
            /// 敏感词替换后的语句
            /// </summary>
            public string content;
        }
        public Data data;
    }

    /// <summary>
    /// 敏感词检测与替换
    /// </summary>
    public class SensitiveModule : BaseModule
    {
        public void CheckSensitiveWords(SensitiveWordPostForm data, Action<CheckSensitiveResponse> successHandle, Action<FailResponse> failHandle)
        {
            // Both calls take the Json path of BaseModule because SensitiveWordPostForm is neither
            // an upload nor a download.
            PostData("checkSensitiveWords", data, successHandle, failHandle);
        }

        public void ReplaceSensitiveWords(SensitiveWordPostForm data, Action<ReplaceSensitiveResponse> successHandle, Action<FailResponse> failHandle)
        {
            PostData("replaceSensitiveWords", data, successHandle, failHandle);
        }
    }
}
