/// <summary>
/// 字典操作时的提示类型
/// </summary>
public enum DictionaryCheckType {
    /// <summary>
    /// Add and Remove select which dictionary operation a check message refers to.
    /// </summary>
    Add, Remove
}
