/*
 * Serialized puzzle layout: per-cell open flags and each line's points.
 */
using PrineBex.Sound;
using System.Collections.Generic;
using UnityEngine;

public class KlotskiMiniGameData : BaseObject
{
    public List<bool> pathStates;
    public List<KlotskiLine> Lines = new List<KlotskiLine>();
}
