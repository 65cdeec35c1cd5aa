using UnityEngine;
using UnityEngine.UI;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 顶层的短暂提示文字，显示几秒后消失
    /// </summary>
    public class AntiMessageBoard : AntiBaseObject
    {
        public enum MessageBoardType
        {
            Normal,
        }

        public Text messageText;

        public static void ShowMessage(string message, MessageBoardType type)
        {
            // Every call makes its own board, so several messages overlap instead of replacing
            // each other.
            GameObject go = Instantiate(Resources.Load<GameObject>("AntiMessageBoard"), AntiAddictionSystem.Instance.AntiUILayer);
            go.GetComponent<AntiMessageBoard>().messageText.text = message;
            // Removed after 3 seconds whatever the text length.
            Destroy(go, 3f);
        }
    }
}
