/*
 * Loading screen singleton built from its resource path.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleLoadingView : EgoView
{
    public static ExampleLoadingView Instance
    {
        get { return Visitor.Logic.Singleton<ExampleLoadingView>("Test/TestLoadingView"); }
    }
}
