/*
 * Holds the constant minAxis = 0.3 and forwards Unity's Application.isMobilePlatform check.
 */
using UnityEngine;

public class Config {
    public const float minAxis = 0.3f;

    public static bool IsMobilePlatform
    {
        get { return Application.isMobilePlatform; }
    }
}
