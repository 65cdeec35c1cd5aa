/// <summary>
/// Has only the member None, which is also the default value 0.
/// </summary>
public enum BehaviorType
{
    None,
}
