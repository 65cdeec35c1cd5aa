using System;


/// <summary>
/// Flags: each member is its own bit, so Confirm | Cancel equals 3.
/// </summary>
[Flags]
public enum AlertButtonType
{
    Confirm = 1,   // 确定按钮
    Cancel  = 2,    // 取消按键
}
