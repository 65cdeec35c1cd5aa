/*
 * Adds inspector event lists to the base area's enter, exit and stay hooks, invoking each one
 * after the base behaviour runs.
 */
using PrineBex;
using UnityEngine;
using UnityEngine.Events;

    public class TriggerArea : BaseTriggerArea
    {
        public UnityEvent enterHandles;
        public UnityEvent exitHandles;
        public UnityEvent stayHandles;

        protected override void OnEnterTrigger()
        {
            base.OnEnterTrigger();
            enterHandles?.Invoke();
        }

        protected override void OnExitTrigger()
        {
            base.OnExitTrigger();
            exitHandles?.Invoke();
        }

        protected override void OnStayTrigger(Collider2D coll)
        {
            base.OnStayTrigger(coll);
            // Raised on each stay callback from the base, without passing the collider on to the
            // listeners.
            stayHandles?.Invoke();
        }
    }
