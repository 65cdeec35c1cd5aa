/*
 * Wraps a private EventCenter behind a named-event API. Every DispatchEvent, AddListener and
 * RemoveListener overload passes its name, handle or values straight to the EventCenter method of
 * the same arity, covering events with no argument up to three typed arguments. Nothing is
 * buffered or filtered here, so ordering, duplicate listeners and unknown names behave exactly as
 * EventCenter handles them. Each dispatcher creates its own EventCenter, so listeners added
 * through one instance are not reached by events dispatched through another.
 */
namespace PrineBex
{
    public class EventDispatcher
    {
        /// <summary>
        /// Assigned once at construction and never replaced; RemoveEvent and RemoveAllEvent act on
        /// this same instance rather than swapping it out.
        /// </summary>
        private EventCenter _eventCenter = new EventCenter();

        #region 对外接口

        public void DispatchEvent(string eventName)
        {
            _eventCenter.PostEvent(eventName);
        }

        public void DispatchEvent<T>(string eventName, T value)
        {
            _eventCenter.PostEvent<T>(eventName, value);
        }

        public void DispatchEvent<T1, T2>(string eventName, T1 value1, T2 value2)
        {
            _eventCenter.PostEvent<T1, T2>(eventName, value1, value2);
        }

        public void DispatchEvent<T1, T2, T3>(string eventName, T1 value1, T2 value2, T3 value3)
        {
            _eventCenter.PostEvent<T1, T2, T3>(eventName, value1, value2, value3);
        }

        public void AddListener(string eventName, EventHandle handle)
        {
            _eventCenter.AddListener(eventName, handle);
        }

        public void AddListener<T>(string eventName, EventHandle<T> handle)
        {
            _eventCenter.AddListener<T>(eventName, handle);
        }

        public void AddListener<T1, T2>(string eventName, EventHandle<T1, T2> handle)
        {
            _eventCenter.AddListener<T1, T2>(eventName, handle);
        }

        public void AddListener<T1, T2, T3>(string eventName, EventHandle<T1, T2, T3> handle)
        {
            _eventCenter.AddListener<T1, T2, T3>(eventName, handle);
        }

        public void RemoveListener(string eventName, EventHandle handle)
        {
            _eventCenter.RemoveListener(eventName, handle);
        }

        public void RemoveListener<T>(string eventName, EventHandle<T> handle)
        {
            _eventCenter.RemoveListener<T>(eventName, handle);
        }

        public void RemoveListener<T1, T2>(string eventName, EventHandle<T1, T2> handle)
        {
            _eventCenter.RemoveListener<T1, T2>(eventName, handle);
        }

        public void RemoveListener<T1, T2, T3>(string eventName, EventHandle<T1, T2, T3> handle)
        {
            _eventCenter.RemoveListener<T1, T2, T3>(eventName, handle);
        }

        public void RemoveEvent(string eventName)
        {
            _eventCenter.RemoveEvent(eventName);
        }

        public void RemoveAllEvent()
        {
            _eventCenter.RemoveAllEvent();
        }

        #endregion
    }
}
