/*
 * Input contract for a focus area. Each area reports its FocusManager.FocusType and receives
 * button press and release, analog axis floats, and four-way direction flags for axis press, axis
 * release and right-stick press.
 */
using UnityEngine;

/// <summary>
/// 聚焦区域逻辑接口
/// </summary>
public interface IFocus {
    FocusManager.FocusType FocusType { get; }
    void OnControllerPress(ButtonType type);
    void OnControllerMove(float hAxis, float vAxis);
    void OnControllerRelease(ButtonType type);
    void OnAxisPress(bool left, bool right, bool up, bool down);
    void OnRightStickAxisPress(bool left, bool right, bool up, bool down);
    void OnAxisRelease(bool left, bool right, bool up, bool down);
    void OnRightStickControllerMove(float hAxis, float vAxis);
}
