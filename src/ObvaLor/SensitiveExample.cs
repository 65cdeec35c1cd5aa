/*
 * Exercises the sensitive-word service once at startup by sending the same sample sentence through
 * Visitor.sensitive, once for replacement and once for checking. Each result is logged, and both
 * requests share ResponseFail for errors.
 */
using UnityEngine;

namespace ObvaLor
{
    public class SensitiveExample : MonoBehaviour
    {
        void Start()
        {
            Replace();
            Check();
        }
        
        void Replace()
        {
            Visitor.sensitive.ReplaceSensitiveWords(new SensitiveWordPostForm("文明人说话要文明，不能说去你大爷的！"), ReplaceSuccess, ResponseFail);
        }

        void ReplaceSuccess(ReplaceSensitiveResponse response)
        {
            Debug.Log($"当前是否有敏感词：{response.data.isDirty} 替换后的语句是：{response.data.content}");
        }

        void ResponseFail(FailResponse response)
        {
            Debug.Log($"请求失败：{response.message}");
        }
        
        void Check()
        {
            Visitor.sensitive.CheckSensitiveWords(new SensitiveWordPostForm("文明人说话要文明，不能说去你大爷的！"), CheckSuccess, ResponseFail);
        }

        void CheckSuccess(CheckSensitiveResponse response)
        {
            Debug.Log("当前是否有敏感词：" + response.data.isDirty);
        }
    }
}
