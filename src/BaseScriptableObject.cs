using UnityEngine;

/// <summary>
/// 项目配置资源的基类
/// </summary>
public class BaseScriptableObject : ScriptableObject
{
}
