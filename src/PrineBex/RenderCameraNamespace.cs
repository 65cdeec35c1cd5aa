/// <summary>
/// 渲染相机命名空间（部分脚本引用，暂无内容）
/// </summary>
namespace PrineBex.RenderCamera
{
}
