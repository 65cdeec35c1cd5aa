/*
 * After turning on, waits delay seconds, or a random time between delayMin and delayMax, then
 * turns its triggers on. Turning off or disabling cancels the wait.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

    public class WaitTrigger :TriggerObject
    {
        public float delay = 1;

        public bool randomWait;
        public float delayMin = 1;
        public float delayMax = 2;
        public TriggerObject[] triggers;
        protected override void TurnOnHandle()
        {
            base.TurnOnHandle();
            // Cancelling first restarts the wait on a repeated turn-on instead of queuing a second
            // DoTrigger.
            CancelInvoke("DoTrigger");
            var delayTime = this.delay;
            if (randomWait)
            {
                // The float Range includes both ends, so 1 and 2 give any wait from 1 to 2
                // seconds; this wait adds to any turnOnDelay from the base.
                delayTime = UnityEngine.Random.Range(delayMin, delayMax);
            }
            Invoke("DoTrigger",delayTime);
        }

        void DoTrigger() {
            EgoTool.TurnTriggers(triggers, true);
        }

        protected override void TurnOffHandle()
        {
            base.TurnOffHandle();
            CancelInvoke("DoTrigger");
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            CancelInvoke("DoTrigger");
        }
    }
