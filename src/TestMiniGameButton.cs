/*
 * A click unlocks the enclosing BaseMiniGame by gameId, or with no id when gameId is empty. If
 * preConditionGameId is set and that game is still locked, it instead shows an alert naming the
 * prerequisite's id and name from the config.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class TestMiniGameButton : BaseObject
{   
    public ClickArea clickArea;
    public TMP_Text buttonText;

    [Header("属性")]
    public string buttonContent;
    public string preConditionGameId;
    public string gameId;

    public IEnumerable GameIdList
    {
        get { return Visitor.GameData.GameIds; }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        clickArea.clickHandles.AddListener(OnClick);
    }

    private void UpdateText()
    {
        buttonText.text = buttonContent;
    }

    private void OnClick()
    {
        // An empty preConditionGameId skips the prerequisite check.
        if (!string.IsNullOrEmpty(preConditionGameId) && !Visitor.GameSaveData.GameIsUnLock(preConditionGameId))
        {
            var preCondition = CSVConfig<GameIdVO, GameIdCfg>.Instance.GetData(preConditionGameId);
            AlertWindow.Show(("需要前置项" + preCondition.Id + "(" + preCondition.Name + ")解锁"));
            
            return;
        }
        // Searches this object and its ancestors; if no host is found, the click does nothing.
        var hostMiniGame = gameObject.GetComponentInParent<BaseMiniGame>();
        if (hostMiniGame != null)
        {
            if (!string.IsNullOrEmpty(gameId))
            {
                hostMiniGame.UnLock(gameId);
            }
            else
            {
                hostMiniGame.UnLock();
            }
        }
    }
}
