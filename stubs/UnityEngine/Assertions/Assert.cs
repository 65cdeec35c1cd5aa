// Stand-in for Unity's assertions namespace: the game only imports it and makes no assertion, so Assert has no members.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}
