/*
 * A clickable cell that shows one number from numItems and a colour state from cellStates, each by
 * turning on only the matching child object. Clicks are sent up the hierarchy as OnItemClicked.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

public class C9ItemCell : BaseObject
{
    public GameObject[] cellStates;
    public GameObject[] numItems;

    public ClickArea clickArea;

    public TweenScale tweenScale;

    public int CellNumber { get; private set; }

    protected override void OnAwake()
    {
        base.OnAwake();
        clickArea.clickHandles.AddListener(OnClicked);
    }

    public void Recover()
    {
        SetCellNum(0, false);
    }

    public void SetCellNum(int num, bool useTween)
    {
        // Numbers wrap: with four number objects, setting 4 shows 0.
        if (num > numItems.Length - 1)
        {
            num = 0;
        }

        CellNumber = num;
        SetState(numItems, CellNumber);

        if (useTween)
        {
            PlayEffect();
        }
    }

    public void SetCellState(int index)
    {
        SetState(cellStates, index);
    }

    private void PlayEffect()
    {
        Visitor.Audio.Sound.Play("C9_MiniGameEffect", false, null);
        transform.SetAsLastSibling();
        tweenScale.Replay();
    }

    void OnClicked()
    {
        SendMessageUpwards("OnItemClicked", this, SendMessageOptions.DontRequireReceiver);
    }

    void SetState(GameObject[] states, int index)
    {
        // An index outside the array switches every state off.
        for (int i = 0; i < states.Length; i++)
        {
            states[i].SetActive(i == index);
        }
    }
}
