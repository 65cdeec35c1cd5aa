/// <summary>
/// Three item kinds with the implicit values 0, 1 and 2.
/// </summary>
public enum C14ItemType {
    PositivePoint,
    PositiveMagnet,
    NegativePoint,
}
