/*
 * Lets callers check whether localization data exists for an id.
 */
using UnityEngine;

public interface ILocalizeCfg
{
    bool HasData(string id);
}
