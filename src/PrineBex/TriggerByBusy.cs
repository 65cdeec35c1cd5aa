/*
 * Each time it turns on, invokes one of two event lists, depending on whether the linked busy
 * trigger is busy.
 */
using UnityEngine;
using UnityEngine.Events;

namespace PrineBex
{
    public class TriggerByBusy : TriggerObject
    {
        [Header("属性")] public BusyTrigger busyTrigger;
        public UnityEvent beforeHandles;
        public UnityEvent afterHandles;

        protected override void OnAwake()
        {
            base.OnAwake();
            // Allows repeated TurnOn calls, so the busy check runs on every call.
            multiTurnOn = true;
        }

        protected override void TurnOnHandle()
        {
            base.TurnOnHandle();
            // Busy invokes afterHandles; not busy invokes beforeHandles.
            if (busyTrigger.IsBusy)
            {
                afterHandles.Invoke();
            }
            else
            {
                beforeHandles.Invoke();
            }
        }
    }
}
