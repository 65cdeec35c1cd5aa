/// <summary>
/// 富文本标签的参数，ToString 即标签的值
/// </summary>
public interface IRichTagParam
{
}
