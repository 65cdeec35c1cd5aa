/*
 * Maps Spine animation event names to UnityEvents set up in the inspector. It subscribes
 * HandleEvent to the target's controller on Awake, and each incoming event invokes every pair
 * whose spineEvent matches the event name. Pairs are grouped by name into a dictionary built on
 * first use. The listener is removed on disable and added back on later enables.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SpineEventHandler : BaseObject
{
    public Component spineTarget;
    public List<EventPair> events = new List<EventPair>();
    private Dictionary<string, List<EventPair>> _eventDictionary;

    /// <summary>
    /// Built once from events on first access, so entries added to or removed from the list
    /// afterwards are not seen. Several pairs with the same name share one list and run in list
    /// order.
    /// </summary>
    private Dictionary<string, List<EventPair>> EventDictionary
    {
        get
        {
            if (_eventDictionary == null)
            {
                _eventDictionary = new Dictionary<string, List<EventPair>>();

                foreach (var e in events)
                {
                    if (!_eventDictionary.ContainsKey(e.spineEvent))
                    {
                        _eventDictionary.Add(e.spineEvent, new List<EventPair>());
                    }

                    _eventDictionary[e.spineEvent].Add(e);
                }
            }

            return _eventDictionary;
        }
    }

    private SpineEntity _spineEntity;
    private bool _eventRemoved;
    /// <summary>
    /// Uses the same target and entity setup as SpineAudioListener: the own transform by default,
    /// one entity created on first access, and Initialize(false) on every access.
    /// </summary>
    public SpineEntity SpineController
    {
        get
        {
            if (spineTarget == null)
            {
                spineTarget = transform;
            }

            if (_spineEntity == null)
            {
                _spineEntity = new SpineEntity(spineTarget);
            }

            _spineEntity.Initialize(false);

            return _spineEntity;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        AddEvent();
    }

    private void AddEvent()
    {
        if(SpineController != null)
        {
            SpineController.Controller.AddAnimationEventListener(HandleEvent);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Skipped until OnDisable has removed the listener that OnAwake subscribed.
        if (_eventRemoved)
        {
            AddEvent();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (SpineController != null)
        {
            SpineController.Controller.RemoveAnimationEventListener(HandleEvent);
        }
        // Never reset, so every enable after the first disable subscribes again.
        _eventRemoved = true;
    }

    public void HandleEvent(SpineEventData e)
    {
        // Names with no configured pair are ignored, and a null unityHandler is skipped.
        if (EventDictionary.ContainsKey(e.eventName))
        {
            foreach (var p in EventDictionary[e.eventName])
            {
                p.unityHandler?.Invoke();
            }
        }
    }

    [Serializable]
    public class EventPair
    {
        [SpineEventName]
        public string spineEvent;
        public UnityEvent unityHandler;
    }
}
