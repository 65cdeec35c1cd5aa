/*
 * Forwards its own on/off state to a list of triggers, optionally inverted by reverse.
 */
using UnityEngine;

    public class PlayTriggers : TriggerObject
    {
        public TriggerObject[] triggers;
        public bool reverse;

        protected override void OnAwake()
        {
            base.OnAwake();
            // Both flags are set so that repeated TurnOn or TurnOff calls are always forwarded,
            // even when the state is already the same.
            multiTurnOn = multiTurnOff = true;
        }

        protected override void TurnOnHandle()
        {
            base.TurnOnHandle();
            // With reverse set, turning this on turns the list off, and the other way round.
            EgoTool.TurnTriggers(triggers, !reverse);
        }

        protected override void TurnOffHandle()
        {
            base.TurnOffHandle();
            EgoTool.TurnTriggers(triggers, reverse);
      }
    }
