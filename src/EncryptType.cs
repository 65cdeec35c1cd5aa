using UnityEngine;

/// <summary>
/// 加密类型请勿随意改动，和默认资源对应，会影响读取
/// </summary>
public enum EncryptType {
    /// <summary>
    /// Numbers map to stored resources, so changing them breaks reading existing data.
    /// </summary>
    None = 0,
    DES = 1
}
