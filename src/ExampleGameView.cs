/*
 * Game screen singleton whose back button returns to the menu level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleGameView : EgoView
{
    public static ExampleGameView Instance
    {
        get { return Visitor.Logic.Singleton<ExampleGameView>("Test/TestGameView"); }
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        GetComponent<Button>("BackBtn").onClick.AddListener(OnBackBtn);
    }

    private void OnBackBtn()
    {
        // Leaves through the level system, not through a view change.
        Visitor.Level.BackToMenu();
    }
}
