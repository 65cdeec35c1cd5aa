/*
 * Clickable node that reports its index through a static event unless already in the Trigger
 * state, and enters Trigger when a passed move names its index.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class C7ItemNode : BaseObject
{
    public delegate void C7ItemNodeEvent(int index);

    public static event C7ItemNodeEvent OnNodeClick;
    [SerializeField] public C7ItemState state;

    [SerializeField] [ReadOnly] private GameObject[] stateViews;
    [HideInInspector] public Vector3 nodePosition;
    public int index = -1;

    public void Trigger()
    {
        if (state == C7ItemState.Trigger) return;
        OnNodeClick?.Invoke(index);
    }

    public void OnMoveVerificationPassed(int toNode)
    {
        // Calls naming another node's index are ignored.
        if (toNode != index) return;
        state = C7ItemState.Trigger;
        Refresh();
    }

    public void Refresh()
    {
        // The enum's integer value picks the view to show; a value outside the array hides every
        // view.
        var stateIndex = (int)state;
        for (var i = 0; i < stateViews.Length; i++)
        {
            stateViews[i].SetActive(i == stateIndex);
        }
    }
}
