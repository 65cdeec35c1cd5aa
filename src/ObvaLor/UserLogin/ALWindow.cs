namespace ObvaLor.UserLogin
{
    /// <summary>
    /// 登录系统窗口基类，由 ALGUIControl 打开关闭，下方显示暗幕
    /// </summary>
    public class ALWindow : ALBaseObject
    {
        /// <summary>
        /// 暗幕透明度
        /// </summary>
        public float modalAlpha = 0.7f;

        /// <summary>
        /// 注册时的窗口名
        /// </summary>
        public string ScreenName { get; internal set; }

        /// <summary>
        /// 在窗口层中的显示顺序
        /// </summary>
        public int Depth => transform.GetSiblingIndex();

        internal void Internal_Show(object[] arg)
        {
            OnShowIng(arg);
        }

        internal void Internal_Closed()
        {
            OnClosed();
        }

        /// <summary>
        /// 打开时执行，arg 为打开窗口时传入的参数
        /// </summary>
        protected virtual void OnShowIng(params object[] arg)
        {
        }

        /// <summary>
        /// 关闭后执行
        /// </summary>
        protected virtual void OnClosed()
        {
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void CloseScreen()
        {
            ALGUIControl.CloseWindow(this);
        }

        /// <summary>
        /// 点击了窗口下的暗幕
        /// </summary>
        public virtual void ClickDarkModal()
        {
        }
    }
}
