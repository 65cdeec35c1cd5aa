/*
 * An area that lists prop ids, tests whether a prop matches, and tries to use one.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IPropArea
{
    List<string> PropIds { get; }
    bool IsMatch(string propId);
    bool TryToUseItem(string propId);
}
