namespace PrineBex
{
    /// <summary>
    /// 可执行的节点：Start 后由子类完成工作，完成时派发 COMPLETE，失败时派发 FAIL(reason)
    /// </summary>
    public abstract class NodeAction : EventDispatcher
    {
        public bool IsRunning { get; private set; }

        public bool IsComplete { get; private set; }

        public float Progress { get; private set; }

        public void Start()
        {
            if (IsRunning) return;
            IsRunning = true;
            IsComplete = false;
            Progress = 0;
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

        protected void ProgressCallBack(float progress)
        {
            Progress = progress;
        }

        protected void FinishCallBack()
        {
            if (!IsRunning) return;
            Progress = 1;
            IsComplete = true;
            Stop();
            DispatchEvent(EventIds.COMPLETE);
        }

        protected void FailCallBack(string reason)
        {
            if (!IsRunning) return;
            Stop();
            DispatchEvent("FAIL", reason);
        }
    }
}
