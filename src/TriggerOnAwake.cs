/*
 * Turns its triggers on during awake, skipping them entirely if Visitor is not ready at that
 * moment.
 */
using UnityEngine;

    public class TriggerOnAwake : BaseObject
    {
        public TriggerObject[] triggers;
        protected override void OnAwake()
        {
            base.OnAwake();

            if (!Visitor.IsReady) {
                return;
            }
            EgoTool.TurnTriggers(triggers, true);
        }
    }
