// Stand-in for Unity's Display: the one monitor, with its native resolution (1920 x 1080 here, or what a test sets), which changing the game's resolution does not alter.
namespace UnityEngine
{
    public class Display
    {
        public static Display main { get; } = new Display(1920, 1080);

        public int systemWidth { get; set; }
        public int systemHeight { get; set; }

        Display(int width, int height)
        {
            systemWidth = width;
            systemHeight = height;
        }
    }
}
