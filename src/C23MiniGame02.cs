/*
 * Calculator puzzle: each key passes its character to AddChar, which checks it against the last
 * accepted key and appends it to the text on screen. Accepted keys are pushed on a stack, so
 * Backspace and Cleanup drop characters and restore single-use keys in reverse order. Enter
 * compares the typed text with answer, plays the success or failure tween group and sound, and
 * unlocks on a match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrineBex;
using TMPro;
using UnityEngine;

public class C23MiniGame02 : BaseMiniGame
{
    #region const

    /// <summary>
    /// The typed text; kept in step with _steps, one entry per character.
    /// </summary>
    private readonly StringBuilder _input = new StringBuilder();
    private readonly Stack<C23ItemNode02> _steps = new Stack<C23ItemNode02>();
    /// <summary>
    /// Operators as printed characters, including × and ÷.
    /// </summary>
    private readonly char[] _operativeSymbol = {'+', '-', '×', '÷' };
    private readonly char[] _parenthesisSymbol = {'(', ')' };
    #endregion
    #region param

    /// <summary>
    /// Compared as text, so the input must match it character for character.
    /// </summary>
    public string answer;
    public TextMeshPro inputText;
    public int maxInputChar = 9;
    public EgoPlayTween enterEffect;
    public C23ItemNode02[] nodes;

    #endregion

    protected override void OnShowingHandle()
    {
        base.OnShowingHandle();
        Cleanup();
    }

    protected override void OnReplayHandle()
    {
        base.OnReplayHandle();
        Cleanup();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        foreach (var node in nodes)
        {
            node.OperateEvent += AddChar;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        foreach (var node in nodes)
        {
            node.OperateEvent -= AddChar;
        }
    }

    #region method

    private void Refresh()
    {
        inputText.text = _input.ToString();
    }

    private bool AddChar(C23ItemNode02 node02)
    {
        // After unlock every key is refused.
        if(IsUnlock)return false;
        
        var nodeChar = node02.nodeChar;

        // At the limit, 9 characters by default, further keys are refused.
        if (_input.Length >= maxInputChar)
        {
            return false;
        }
        
        if (_steps.Count > 0)
        {
            // Every rule below looks only at the previously accepted character.
            var ctlChar = _steps.Peek().nodeChar;
            // 不能连续添加符号
            if (!_parenthesisSymbol.Contains(nodeChar))
            {
                // A character other than a parenthesis cannot repeat the previous one, e.g. "77"
                // or "++" is refused while "((" passes.
                if (nodeChar == ctlChar)
                {
                    return false;
                }
            }
            
            // After an operator, a closing parenthesis or another operator is refused, e.g. "3+)".
            if (_operativeSymbol.Contains(ctlChar))
            {
                if (nodeChar == ')' || _operativeSymbol.Contains(nodeChar))
                {
                    return false;
                }
            }
            
            switch (ctlChar)
            {
                // 后，不能是运算符
                case '(':
                    if (_operativeSymbol.Contains(nodeChar))
                    {
                        return false;
                    }
                    break;
                // 后，不能是数字
                case ')':
                    switch (nodeChar)
                    {
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            return false;
                    }
                    break;
                // 后，不能是数字、"("
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                {
                    switch (nodeChar)
                    {
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                        case '(':
                        {
                            return false;
                        }
                    }
                    break;
                }
            }
        }
        //开头不能是运算符
        else if (_operativeSymbol.Contains(nodeChar))
        {
            // On empty input an operator cannot start the expression, while a digit or either
            // parenthesis can.
            return false;
        }
        
        _steps.Push(node02);
        _input.Append(nodeChar);
        Refresh();

        return true;
    }

    public void Backspace()
    {
        if (_input.Length > 0)
        {
            _input.Remove(_input.Length - 1, 1);
            // The popped key matches the character just removed, since both were added together.
            _steps.Pop().Recover();
            Refresh();
        }
    }

    public void Cleanup()
    {
        _input.Clear();
        while (_steps.Count>0)
        {
            _steps.Pop().Recover();
        }
        Refresh();
    }

    public void Enter()
    {
        // No arithmetic is done, so an equal value written differently fails.
        if (_input.ToString() == answer)
        {
            // Group 2 plays the success effect and group 1 the failure effect.
            enterEffect.tweenGroup = 2;
            enterEffect.PlayForward();
            Visitor.Audio.Sound.Play("C23_CalculateSuccess");
            UnLock();
        }
        else
        {
            enterEffect.tweenGroup = 1;
            enterEffect.PlayForward();
            Visitor.Audio.Sound.Play("C23_CalculateFailure");
        }
    }
    #endregion

}
