/// <summary>
/// 音频命名空间（部分脚本引用，音频Id属性见全局的 AudioIdAttribute）
/// </summary>
namespace Clover.Audio
{
}

/// <summary>
/// 属性命名空间（状态机等脚本引用）
/// </summary>
namespace Clover.Attributes
{
    /// <summary>
    /// 只读显示：与 PrineBex.ReadOnlyAttribute 相同
    /// </summary>
    public class ReadOnlyAttribute : PrineBex.ReadOnlyAttribute
    {
    }
}
