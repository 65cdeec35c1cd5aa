namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 防沉迷窗口基类，由 AntiGUIControl 打开关闭
    /// </summary>
    public class AntiWindow : AntiBaseObject
    {
        public string WindowName { get; internal set; }

        internal void Internal_Show(object[] args)
        {
            // Called on first open and on every reopen, so OnShowIng may run several times for one
            // instance.
            OnShowIng(args);
        }

        protected virtual void OnShowIng(params object[] args)
        {
        }

        public void CloseScreen()
        {
            // Also destroys the window object.
            AntiGUIControl.CloseWindow(this);
        }
    }
}
