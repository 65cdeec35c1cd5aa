using UnityEngine;
using UnityEngine.UI;

namespace ObvaLor.UserLogin
{
    /// <summary>
    /// 登录成功提示，显示在顶层，几秒后自动消失
    /// </summary>
    public class TipMessageBox : ALBaseObject
    {
        public const string RESOURCE_NAME = "TipMessageBox";

        public Text tipText;

        [Tooltip("显示时间")]
        public float showTime = 2f;

        /// <param name="isAutoLogin">是否是token自动登录</param>
        /// <param name="response">登录返回</param>
        public static void Open(bool isAutoLogin, LoginSuccessResponse response)
        {
            TipMessageBox box = Instantiate(Resources.Load<GameObject>(RESOURCE_NAME), ALCanvas.Instance.topLayer).GetComponent<TipMessageBox>();
            // response.data.data must be present, or reading the user fails.
            UserInfoData user = response.data.data;
            // Falls back to the user id when the nickname is null or empty.
            string name = string.IsNullOrEmpty(user.nickName) ? user.userId : user.nickName;
            box.tipText.text = (isAutoLogin ? "自动登录：" : "欢迎回来：") + name;
            // showTime is in seconds; the delayed Destroy removes the box without a coroutine.
            Destroy(box.gameObject, box.showTime);
        }
    }
}
