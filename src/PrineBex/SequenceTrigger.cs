/*
 * Turns on one of its triggers per TurnOn, in array order, and advances curIndex each time until
 * the list is used up, after which CanTurnOn reports false. ResetData rewinds to the first
 * trigger.
 */
namespace PrineBex
{
    using UnityEngine;

    public class SequenceTrigger : TriggerObject
    {
        public TriggerObject[] triggers;

        /// <summary>
        /// 当前顺序列表下标索引
        /// </summary>
        private int curIndex;

        protected override void TurnOnHandle()
        {
            base.TurnOnHandle();
            // The index is read when the handler runs, which may be after turnOnDelay. curIndex
            // advances even if the slot is null; with three triggers, for example, the fourth
            // TurnOn is refused.
            var index = curIndex;
            if (index >= TriggerCount)
            {
                return;
            }

            DoTrigger(index);
            curIndex++;
        }

        private void DoTrigger(int index)
        {
            if (index >= TriggerCount)
            {
                return;
            }

            var trigger = triggers[index];
            if (trigger != null)
            {
                trigger.TurnOn();
            }
        }

        public void Finish()
        {
            TurnOff();
        }

        public void ResetData()
        {
            curIndex = 0;
        }

        /// <summary>
        /// Blocks TurnOn once every slot has been used, before the base multiTurnOn check is
        /// reached.
        /// </summary>
        protected override bool CanTurnOn
        {
            get
            {
                if (curIndex >= TriggerCount)
                {
                    return false;
                }

                return base.CanTurnOn;
            }
        }

        private int TriggerCount => triggers.Length;
    }
}
