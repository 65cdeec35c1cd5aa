/*
 * Base MonoBehaviour for generating a class from a list of ClassNodeData entries. Subclasses
 * override the protected hooks to return the variable, method and binding text for each node. The
 * public helpers format a default field declaration, a handler stub and a private field name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PrineBex
{

    public abstract class BaseAutoCreateClass : MonoBehaviour
    {
        public List<ClassNodeData> nodeDatas;
        public string className;

        protected List<string> variables = new List<string>();
        protected List<string> methods = new List<string>();
        protected List<string> bindings = new List<string>();

        protected virtual void Start()
        {

        }

        /// <summary>
        /// Keeps only the part between the first and second dash. For example, "Btn-Play" becomes
        /// "Play" and "a-b-c" becomes "b"; a name with no dash comes back unchanged.
        /// </summary>
        public static string PerfectVariableName(string variableName)
        {
            if (variableName.Contains("-"))
            {
                variableName = variableName.Split('-')[1];
            }
            return variableName;
        }
        /// <summary>
        /// 定制变量
        /// </summary>
        /// <param name="nodeData"></param>
        /// <returns></returns>
        protected virtual string OnGenerateVariable(ClassNodeData nodeData)
        {
            return "";
        }
        /// <summary>
        /// 定制方法
        /// </summary>
        /// <param name="nodeData"></param>
        /// <returns></returns>
        protected virtual string OnGenerateMethod(ClassNodeData nodeData)
        {
            return "";
        }
        /// <summary>
        /// 定制绑定
        /// </summary>
        /// <param name="nodeData"></param>
        /// <returns></returns>
        protected virtual string OnGenerateBinding(ClassNodeData nodeData)
        {
            return "";
        }

        protected virtual void OnCreateStart()
        {
        }
        protected virtual void OnCreateClass()
        {

        }
        protected virtual void OnCreateEnd()
        {
        
        }

        /// <summary>
        /// 自动变量格式
        /// </summary>
        public string GenerateSimpleVariable(ClassNodeData nodeData)
        {
            // For a Button named playBtn this gives "public Button playBtn;", and the type name
            // comes from the component's runtime type.
            return $"public {nodeData.component.GetType().Name} {nodeData.variableName};";
        }

        public string ToPrivateVariable(string variable)
        {
            if (string.IsNullOrEmpty(variable))
            {
                return variable;
            }
            // Lowers the first letter and then adds an underscore prefix. For example, "PlayBtn"
            // becomes "_playBtn", and "_count" stays "_count". A null or empty string is returned
            // unchanged.
            variable = variable.Substring(0, 1).ToLower() + variable.Substring(1);
            if (!variable.StartsWith("_"))
            {
                variable = "_" + variable;
            }
            return variable;
        }

        /// <summary>
        /// Empty method body: the opening brace, a blank line indented by two tabs, and the closing
        /// brace indented by one tab.
        /// </summary>
        public const string Method_LineBreaking = "{\n\t\t\n\t}";
        /// <summary>
        /// 自动绑定方法格式
        /// </summary>
        public string GenerateSimpleMethod(ClassNodeData nodeData)
        {
            string componentType = nodeData.component.GetType().Name;
            string paramString = "";
            // The parameter types match the onValueChanged argument of each Unity UI control.
            // Button and any other type get an empty parameter list, which fits onClick. For
            // example, a Slider with OnVolumeHandle yields "private void OnVolumeHandle(float
            // value){...}".
            switch (componentType)
            {
                case "Toggle":
                    paramString = "bool value";
                    break;
                case "Slider":
                    paramString = "float value";
                    break;
                case "Dropdown":
                    paramString = "int value";
                    break;
                case "InputField":
                    paramString = "string value";
                    break;
            }
            return string.Format("private void {0}({2}){1}", nodeData.bindMethodName, Method_LineBreaking, paramString);
        }
    }
}
