/*
 * A cycling switch that shows one of its items at a time and advances to the next on each click,
 * wrapping at the end.
 */
using UnityEngine;

public class C23ItemNode01 : BaseObject
{
    public GameObject[] items;

    private int _index;

    public void Recover(int startIndex)
    {
        SetIndex(startIndex);
    }

    public void OnClick()
    {
        SetIndex(_index+1);
    }

    public bool CheckIndex(int value) => _index == value;

    private void SetIndex(int nextIndex)
    {
        // One subtraction wraps a single step, e.g. with 4 items index 3 plus 1 becomes 0.
        if (nextIndex >= items.Length)
        {
            nextIndex -= items.Length;
        }

        // _index starts at 0, so the first Recover hides item 0 before showing the start item.
        items[_index].SetActive(false);
        items[nextIndex].SetActive(true);
        _index = nextIndex;
    }
}
