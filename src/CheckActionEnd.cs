/// <summary>
/// 检查是否结束
/// </summary>
public delegate void CheckActionEnd();
