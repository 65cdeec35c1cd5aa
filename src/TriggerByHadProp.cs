/*
 * Forwards turn-on and turn-off to afterTrigger when HadProps reports the listed props as held,
 * and to beforeTrigger otherwise. A null target is skipped. Save data is checked again at
 * turn-off, so a prop gained or lost in between can send turn-off to a different trigger than
 * turn-on.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class TriggerByHadProp : TriggerObject
{
    public List<string> propId;
    public TriggerObject beforeTrigger;
    public TriggerObject afterTrigger;

    private IEnumerable PropList => ConfigUtil.GetConfigDropdownItems(CSVConfig<PropVO, PropCfg>.Instance);
    
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        if (!Visitor.GameSaveData.HadProps(propId))
        {
            if (beforeTrigger != null)
            {
                beforeTrigger.TurnOn();
            }
        }
        else
        {
            if (afterTrigger != null)
            {
                afterTrigger.TurnOn();
            }
        }
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        // Evaluated afresh, not remembered from turn-on.
        if (!Visitor.GameSaveData.HadProps(propId))
        {
            if (beforeTrigger != null)
            {
                beforeTrigger.TurnOff();
            }
        }
        else
        {
            if (afterTrigger != null)
            {
                afterTrigger.TurnOff();
            }
        }
    }
}
