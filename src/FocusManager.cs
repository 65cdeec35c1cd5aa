using System.Collections.Generic;

/// <summary>
/// 聚焦管理：最后进入聚焦的对象接收手柄输入
/// </summary>
public class FocusManager
{
    public enum FocusType
    {
        normal,
        miniGame,
    }

    private readonly List<IFocus> _focusList = new List<IFocus>();

    public IFocus Current => _focusList.Count > 0 ? _focusList[_focusList.Count - 1] : null;

    public void EnterFocus(IFocus focus)
    {
        // Removing before adding keeps one entry per object and moves a re-entering object to the
        // top.
        _focusList.Remove(focus);
        _focusList.Add(focus);
    }

    public void ExitFocus(IFocus focus)
    {
        _focusList.Remove(focus);
    }

    public bool IsFocusType(FocusType type)
    {
        return Current != null && Current.FocusType == type;
    }
}
