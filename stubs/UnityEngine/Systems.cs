// Stand-in for the parts of Unity's player loop that run ahead of the scripts each frame: input, audio playback and 2D physics contact messages.
namespace UnityEngine
{
    internal static class Systems
    {
        // Called once a frame by Engine.Step, after the new behaviours' Start and before FixedUpdate and Update.
        internal static void BeginFrame()
        {
            Input.NewFrame();
            AudioSource.AdvanceAll(Time.unscaledDeltaTime);
            Physics2D.SendContactMessages();
        }
    }
}
