/*
 * Points the config-id attribute at the shared Localize_CNCfg table instance.
 */
using Dr.Editor;
using UnityEngine;

public class LocalizeIdAttribute:EgoConfigIdAttribute
{
    public override IConfig CsvConfig { 
        get {
            return CSVConfig<Localize_CNVO, Localize_CNCfg>.Instance;
        } 
    }
}
