/*
 * Holds a list of curve presets in a ScriptableObject asset and finds them by name, ignoring case.
 * The indexer and ContainsKey both use the same linear search. The indexer throws
 * KeyNotFoundException on a miss, while ContainsKey returns false.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RedBlueGames.Tools.TextTyper
{
    [CreateAssetMenu(fileName = "CurveLibrary", menuName = "Text Typer/Curve Library", order = 1)]
    public class CurveLibrary : ScriptableObject
    {
        public List<CurvePreset> CurvePresets;

        public CurvePreset this[string key]
        {
            get
            {
                var preset = this.FindPresetOrNull(key);
                if (preset == null)
                {
                    throw new System.Collections.Generic.KeyNotFoundException();
                }

                return preset;
            }
        }

        public bool ContainsKey(string key)
        {
            return this.FindPresetOrNull(key) != null;
        }

        private CurvePreset FindPresetOrNull(string key)
        {
            foreach (var preset in this.CurvePresets)
            {
                // Upper-casing both sides makes "Wave" match "WAVE". A null Name or null key
                // throws here, as does a null list.
                if (preset.Name.ToUpper() == key.ToUpper())
                {
                    // The first match wins, so a later preset whose name differs only in case is
                    // never returned.
                    return preset;
                }
            }

            return null;
        }
    }
}
