/*
 * Base for pluggable code-generation strategies. Each virtual hook returns the code text for one
 * node and returns an empty string unless it is overridden. The helper methods forward to the
 * owning BaseAutoCreateClass, so Init must set Owner before any of them runs.
 */
using UnityEngine;

namespace PrineBex
{
    public abstract class BaseAutoClassProcess
    {
        public BaseAutoCreateClass Owner { get; set; }

        public void Init(BaseAutoCreateClass owner)
        {
            Owner = owner;
        }
        /// <summary>
        /// 定制变量
        /// </summary>
        /// <param name="nodeData"></param>
        /// <returns></returns>
        public virtual string OnGenerateVariable(ClassNodeData nodeData)
        {
            return "";
        }
        /// <summary>
        /// 定制方法
        /// </summary>
        /// <param name="nodeData"></param>
        /// <returns></returns>
        public virtual string OnGenerateMethod(ClassNodeData nodeData)
        {
            return "";
        }
        /// <summary>
        /// 定制绑定
        /// </summary>
        /// <param name="nodeData"></param>
        /// <returns></returns>
        public virtual string OnGenerateBinding(ClassNodeData nodeData)
        {
            return "";
        }
        /// <summary>
        /// 简易
        /// </summary>
        /// <param name="nodeData"></param>
        /// <returns></returns>
        public string GenerateSimpleVariable(ClassNodeData nodeData)
        {
            // Gives overrides the owner's default formatting, so a strategy can reuse it or
            // rewrite it, as EgoComponentAutoProcess does.
            return Owner.GenerateSimpleVariable(nodeData);
        }

        public string GenerateSimpleMethod(ClassNodeData nodeData)
        {
            return Owner.GenerateSimpleMethod(nodeData);
        }

        public string ToPrivateVariable(string variable)
        {
            return Owner.ToPrivateVariable(variable);
        }
    }
}
