/*
 * Generation strategy that keeps the owner's default public field and handler formats and emits a
 * bare listener line for each supported control.
 */
namespace PrineBex
{
    public class SimpleAutoProcess : BaseAutoClassProcess
    {
        public override string OnGenerateVariable(ClassNodeData nodeData)
        {
            return GenerateSimpleVariable(nodeData);
        }

        public override string OnGenerateMethod(ClassNodeData nodeData)
        {
            return GenerateSimpleMethod(nodeData);
        }

        public override string OnGenerateBinding(ClassNodeData nodeData)
        {
            // There is no check on autoBinding here. For example, a Slider named vol with handler
            // OnVolHandle yields vol.onValueChanged.AddListener(OnVolHandle);, and types other
            // than the five listed controls give an empty string.
            string componentType = nodeData.component.GetType().Name;
            string bindStr = "";
            switch (componentType)
            {
                case "Button":
                    bindStr = $"{nodeData.variableName}.onClick.AddListener({nodeData.bindMethodName});";
                    break;
                case "Slider":
                case "Toggle":
                case "Dropdown":
                case "InputField":
                    bindStr = $"{nodeData.variableName}.onValueChanged.AddListener({nodeData.bindMethodName});";
                    break;
            }

            return bindStr;
        }
    }
}
