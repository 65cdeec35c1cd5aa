/*
 * Bit flags for axes, e.g. X|Z gives 10; the bit value 1 has no name.
 */
using UnityEngine;
namespace PrineBex.Tween
{
    [System.Flags]
    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8,
        W = 16
    }
}
