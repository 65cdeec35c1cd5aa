/*
 * Cycles through a list of option strings with left and right buttons, showing the current one
 * through a localization label and reporting each index change with its string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwitchBox : BaseObject
{
    public LocalizationLabel text;
    
    public Button turnLeft;
    
    public Button turnRight;

    public Action<int, string> onValueChange;

    private readonly List<string> _cacheOptions = new List<string>();

    private int _index;

    protected override void OnAwake()
    {
        base.OnAwake();
        turnLeft?.onClick.AddListener(TurnLeftHandle);
        turnRight?.onClick.AddListener(TurnRightHandle);
    }

    public void SetOptions(IEnumerable<string> options)
    {
        _cacheOptions.Clear();
        _cacheOptions.AddRange(options);
        Refresh();
    }
    
    /// <summary>
    /// Setting the index from code also raises onValueChange, the same as a button press.
    /// </summary>
    public void SetOptionIndex(int index)
    {
        InnerSetOptionIndex(index);
    }

    public int GetOptionIndex()
    {
        return _index;
    }

    public string GetOptionValue()
    {
        return _cacheOptions[_index];
    }

    private void TurnLeftHandle()
    {
        InnerSetOptionIndex(_index - 1);
    }
    
    private void TurnRightHandle()
    {
        InnerSetOptionIndex(_index + 1);
    }

    private void InnerSetOptionIndex(int index)
    {
        // Each new index goes through EgoMath.RepeatIndex with the option count before use, and
        // the label is refreshed before listeners run.
        _index = EgoMath.RepeatIndex(index, _cacheOptions.Count);
        Refresh();
        onValueChange?.Invoke(_index, _cacheOptions[_index]);
    }

    private void Refresh()
    {
        // Each option string is handed to ChangeLocalization; this indexes the list, so at least
        // one option must be set.
        text.ChangeLocalization(_cacheOptions[_index]);
    }
}
