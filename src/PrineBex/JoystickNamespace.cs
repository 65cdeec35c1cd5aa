/// <summary>
/// 摇杆命名空间（部分脚本引用，暂无内容）
/// </summary>
namespace PrineBex.Joystick
{
}
