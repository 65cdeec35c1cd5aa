namespace PrineBex
{
    /// <summary>
    /// 返回键管理：每帧检查输入，Back 交给最上层窗口或当前视图处理
    /// </summary>
    public class BaseBackManager
    {
        public BaseBackManager()
        {
            // Every instance adds its own per-frame update when constructed.
            Visitor.Driver.AddFrameUpdate(OnUpdate);
        }

        protected virtual void OnUpdate()
        {
        }

        public bool Back()
        {
            return Visitor.GameCenter.UIBack();
        }
    }
}
