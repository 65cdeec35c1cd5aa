namespace PrineBex
{
    /// <summary>
    /// 可执行的节点：Start 后由子类完成工作，完成时派发 COMPLETE，失败时派发 FAIL(reason)
    /// </summary>
    public abstract class NodeAction : EventDispatcher
    {
        public bool IsRunning { get; private set; }

        public bool IsComplete { get; private set; }

        public void Start()
        {
            // Start while running is ignored. A new Start after finishing clears IsComplete.
            if (IsRunning) return;
            IsRunning = true;
            IsComplete = false;
            OnStartImplement();
        }

        public void Stop()
        {
            if (!IsRunning) return;
            IsRunning = false;
            OnDisposeHandle();
        }

        protected abstract void OnStartImplement();

        protected virtual void OnDisposeHandle()
        {
        }

        /// <summary>
        /// 进度回调：没有读取进度的地方，所以不保存
        /// </summary>
        protected void ProgressCallBack(float progress)
        {
        }

        protected void FinishCallBack()
        {
            if (!IsRunning) return;
            // Set before Stop and the event, so COMPLETE listeners see IsComplete true and may
            // call Start again.
            IsComplete = true;
            Stop();
            DispatchEvent(EventIds.COMPLETE);
        }

        protected void FailCallBack(string reason)
        {
            // Calls after Stop are ignored, so a late result from stopped work raises nothing.
            if (!IsRunning) return;
            Stop();
            // Listeners must use the literal "FAIL" with a string argument.
            DispatchEvent("FAIL", reason);
        }
    }
}
