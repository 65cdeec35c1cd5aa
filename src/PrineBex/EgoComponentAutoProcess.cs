/*
 * Generation strategy that emits private, underscore-prefixed fields, looks each component up by
 * hierarchy path, and optionally wires its event listener.
 */
namespace PrineBex
{

    public class EgoComponentAutoProcess : BaseAutoClassProcess
    {
        public override string OnGenerateVariable(ClassNodeData nodeData)
        {
            string varName = ToPrivateVariable(nodeData.variableName);
            // For a Button named playBtn, "public Button playBtn;" becomes "private Button
            // _playBtn;".
            return GenerateSimpleVariable(nodeData).Replace("public", "private").Replace(nodeData.variableName, varName);
        }

        public override string OnGenerateMethod(ClassNodeData nodeData)
        {
            return GenerateSimpleMethod(nodeData);
        }

        public override string OnGenerateBinding(ClassNodeData nodeData)
        {
            string componentType = nodeData.component.GetType().Name;
            string varName = ToPrivateVariable(nodeData.variableName);
            string hierarchyPath = EgoTool.GetUIHierarchy(nodeData.component.gameObject, Owner.transform);
            // For example, this gives _playBtn = GetComponent<Button>("path"); where the path
            // comes from EgoTool.GetUIHierarchy for the component's GameObject relative to the
            // owner's transform.
            string bindStr = $"{varName} = GetComponent<{componentType}>(\"{hierarchyPath}\");";
            bindStr += "\n\t\t";
            // A listener line is added only when the node allows auto-binding and it is switched
            // on. The switch covers the same five control types that IsCanAutoBinding accepts.
            if (nodeData.IsCanAutoBinding && nodeData.autoBinding)
            {
                switch (componentType)
                {
                    case "Button":
                        bindStr += $"{varName}.onClick.AddListener({nodeData.bindMethodName});\n";
                        break;
                    case "Slider":
                    case "Toggle":
                    case "Dropdown":
                    case "InputField":
                        bindStr += $"{varName}.onValueChanged.AddListener({nodeData.bindMethodName});\n";
                        break;
                }
            }
            return bindStr;
        }
    }
}
