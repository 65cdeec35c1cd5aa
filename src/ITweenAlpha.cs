/*
 * Anything with a float Alpha that can be both read and set.
 */
using UnityEngine;

public interface ITweenAlpha
{
    float Alpha { get; set; }
}
