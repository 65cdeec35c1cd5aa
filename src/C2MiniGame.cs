/*
 * Puzzle of C2GameItems that sets each to its start state on show and unlocks once every item's
 * state equals its entry in answersCode, checked whenever an item finishes changing.
 */
using System.Collections.Generic;

public class C2MiniGame : BaseMiniGame
{
    public List<C2GameItem> items;
    public List<int> initIndexs;
    public List<int> answersCode;

    protected override void OnShowingHandle()
    {
        base.OnShowingHandle();
        OnReplay();
    }

    private void OnReplay()
    {
        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            var index = initIndexs[i];
            // Set without tween, and items still report OnItemFinish, so a start layout equal to
            // the answers unlocks at once.
            item.ChangeIndex(index, false);
        }
    }

    public void OnItemFinish()
    {
        CheckAnswer();
    }

    private void CheckAnswer()
    {
        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            var answer = answersCode[i];

            // One mismatch ends the check.
            if (item.CurrentIndex != answer)
            {
                return;
            }
        }

        UnLock();
    }
}
