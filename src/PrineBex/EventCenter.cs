using System;
using System.Collections.Generic;

namespace PrineBex
{
    /// <summary>
    /// 事件中心：按事件名保存监听者，派发时按添加顺序调用
    /// A listener registered with other argument types than those posted is not called.
    /// </summary>
    public class EventCenter
    {
        private readonly Dictionary<string, List<Delegate>> _events = new Dictionary<string, List<Delegate>>();

        public void AddListener(string eventName, EventHandle handle) { Add(eventName, handle); }

        public void AddListener<T>(string eventName, EventHandle<T> handle) { Add(eventName, handle); }

        public void AddListener<T1, T2>(string eventName, EventHandle<T1, T2> handle) { Add(eventName, handle); }

        public void AddListener<T1, T2, T3>(string eventName, EventHandle<T1, T2, T3> handle) { Add(eventName, handle); }

        public void RemoveListener(string eventName, EventHandle handle) { Remove(eventName, handle); }

        public void RemoveListener<T>(string eventName, EventHandle<T> handle) { Remove(eventName, handle); }

        public void RemoveListener<T1, T2>(string eventName, EventHandle<T1, T2> handle) { Remove(eventName, handle); }

        public void RemoveListener<T1, T2, T3>(string eventName, EventHandle<T1, T2, T3> handle) { Remove(eventName, handle); }

        public void PostEvent(string eventName)
        {
            // Posting a name with no listeners does nothing. An exception from a handler ends the
            // post, and later listeners are not called.
            foreach (var handle in Listeners<EventHandle>(eventName)) handle();
        }

        public void PostEvent<T>(string eventName, T value)
        {
            foreach (var handle in Listeners<EventHandle<T>>(eventName)) handle(value);
        }

        public void PostEvent<T1, T2>(string eventName, T1 value1, T2 value2)
        {
            foreach (var handle in Listeners<EventHandle<T1, T2>>(eventName)) handle(value1, value2);
        }

        public void PostEvent<T1, T2, T3>(string eventName, T1 value1, T2 value2, T3 value3)
        {
            foreach (var handle in Listeners<EventHandle<T1, T2, T3>>(eventName)) handle(value1, value2, value3);
        }

        public void RemoveEvent(string eventName)
        {
            // Drops every listener under the name, whatever its argument types.
            _events.Remove(eventName);
        }

        public void RemoveAllEvent()
        {
            _events.Clear();
        }

        private void Add(string eventName, Delegate handle)
        {
            // Null handlers are ignored. Adding the same handler twice makes it run twice per
            // post.
            if (handle == null) return;
            if (!_events.TryGetValue(eventName, out List<Delegate> handles))
            {
                handles = new List<Delegate>();
                _events[eventName] = handles;
            }
            handles.Add(handle);
        }

        private void Remove(string eventName, Delegate handle)
        {
            if (!_events.TryGetValue(eventName, out List<Delegate> handles)) return;
            // Removes only the most recently added equal delegate. Equality needs the same method
            // and target, so a lambda written again elsewhere will not match.
            int index = handles.LastIndexOf(handle);
            if (index >= 0) handles.RemoveAt(index);
            // Empty lists are dropped, so the name leaves the dictionary.
            if (handles.Count == 0) _events.Remove(eventName);
        }

        // The list is taken before calling, so listeners added or removed by a handler take
        // effect from the next post.
        private IEnumerable<T> Listeners<T>(string eventName) where T : Delegate
        {
            if (!_events.TryGetValue(eventName, out List<Delegate> handles)) yield break;
            foreach (Delegate handle in handles.ToArray())
            {
                if (handle is T typed) yield return typed;
            }
        }
    }
}
