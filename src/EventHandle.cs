/// <summary>
/// 事件
/// </summary>
public delegate void EventHandle();
/// <summary>
/// 带数据事件
/// </summary>
public delegate void EventHandle<T>(T value);
/// <summary>
/// 带数据事件
/// </summary>
public delegate void EventHandle<T1, T2>(T1 value1, T2 value2);
/// <summary>
/// 带数据事件
/// </summary>
public delegate void EventHandle<T1, T2, T3>(T1 value1, T2 value2, T3 value3);
/// <summary>
/// 带数据事件
/// </summary>
public delegate void EventHandle<T1, T2, T3, T4>(T1 value1, T2 value2, T3 value3, T4 value4);
