using System;

namespace PrineBex
{
    /// <summary>
    /// 监听一个事件并在派发时执行回调；once 为 true 时执行一次后自动移除监听
    /// </summary>
    public class EventProcess
    {
        private readonly EventDispatcher _dispatcher;
        private readonly string _eventName;
        private readonly Action _callback;
        private readonly bool _once;

        public EventProcess(EventDispatcher dispatcher, string eventName, Action callback, bool once = false)
        {
            _dispatcher = dispatcher;
            _eventName = eventName;
            _callback = callback;
            _once = once;
            // Listening begins as soon as the object is built.
            _dispatcher.AddListener(_eventName, OnEventHandle);
        }

        private void OnEventHandle()
        {
            if (_once)
            {
                // Removed before the callback runs, so a callback that raises the same event again
                // is not run a second time.
                Dispose();
            }
            _callback?.Invoke();
        }

        public void Dispose()
        {
            _dispatcher.RemoveListener(_eventName, OnEventHandle);
        }
    }
}
