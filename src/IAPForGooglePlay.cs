using UnityEngine;


/// <summary>
/// GPIAP插件
/// </summary>
public class IAPForGooglePlay : IAPForIOS
{
    /// <summary>
    /// Reuses the whole IAPForIOS flow. Only the key differs, and it is read from the manager at
    /// init.
    /// </summary>
    protected override string PublicKey
    {
        get { return IAPManager.GooglePublicKey; }
    }
}
