/// <summary>
/// Wraps an arbitrary data object, with an overridable hook that does nothing by default.
/// </summary>
public class ObjectEditorItem
{
    public object data;
    public virtual void OnValueChanged()
    {

    }
}
