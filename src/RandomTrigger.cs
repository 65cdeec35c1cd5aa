/*
 * Turns on one randomly chosen entry of triggers each time it turns on.
 */
using UnityEngine;
    public class RandomTrigger :TriggerObject
    {
        public TriggerObject[] triggers;

        protected override void TurnOnHandle()
        {
            base.TurnOnHandle();
            if (triggers.Length != 0)
            {
                // The integer Range excludes its max, so with 3 triggers the index is 0, 1 or 2.
                // If a null slot is picked, nothing fires that time.
                var index = UnityEngine.Random.Range(0, triggers.Length);
                var trigger = triggers[index];
                if (trigger != null)
                {
                    trigger.TurnOn();
                }
            }
        }
    }
