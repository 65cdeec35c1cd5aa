/*
 * Holds a list of shake presets in a ScriptableObject asset and finds them by name, ignoring case.
 * The indexer and ContainsKey both use the same linear search. The indexer throws
 * KeyNotFoundException on a miss, while ContainsKey returns false.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RedBlueGames.Tools.TextTyper
{
    [CreateAssetMenu(fileName = "ShakeLibrary", menuName = "Text Typer/Shake Library", order = 1)]
    public class ShakeLibrary : ScriptableObject
    {
        public List<ShakePreset> ShakePresets;

        public ShakePreset this[string key]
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

        private ShakePreset FindPresetOrNull(string key)
        {
            foreach (var preset in this.ShakePresets)
            {
                // Upper-casing both sides makes "Light" match "LIGHT". A null Name or null key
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
