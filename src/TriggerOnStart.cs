/*
 * Turns its triggers on once, in OnStart, with no readiness check.
 */
using UnityEngine;

    public class TriggerOnStart : BaseObject
    {
        public TriggerObject[] triggers;
        protected override void OnStart()
        {
            base.OnStart();
            EgoTool.TurnTriggers(triggers, true);
        }
    }
