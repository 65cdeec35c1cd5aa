namespace PrineBex
{
    /// <summary>
    /// 界面动效基类：SetAsset 绑定界面，Play 播放，Finish 结束并派发 COMPLETE
    /// </summary>
    public class BaseUIMotion : EventDispatcher
    {
        public bool IsRunning { get; private set; }

        public EgoComponent Content { get; private set; }

        public void SetAsset(EgoScreen screen)
        {
            Content = screen;
            OnInitAssetHandle(screen);
        }

        public void Play(bool forward)
        {
            IsRunning = true;
            OnPlayHandle(forward);
        }

        public void Finish()
        {
            // Finish outside a run is ignored, so COMPLETE fires at most once per Play.
            if (!IsRunning)
            {
                return;
            }
            // Cleared before the stop handler and the event, so a COMPLETE listener can call Play
            // again.
            IsRunning = false;
            OnStopHandle();
            DispatchEvent(EventIds.COMPLETE);
        }

        protected virtual void OnInitAssetHandle(EgoComponent component)
        {
        }

        protected virtual void OnPlayHandle(bool forward)
        {
        }

        protected virtual void OnStopHandle()
        {
        }
    }
}
