/// <summary>
/// Carries one typed value as a UI parameter, made only through Create.
/// </summary>
public class UIParam<T> : IUIParam
{
    public T Value;

    private UIParam() {}

    public static UIParam<T0> Create<T0>(T0 value)
    {
        return new UIParam<T0> { Value = value };
    }
}
