using System.Collections.Generic;

/// <summary>
/// 事件委托（动画结束等回调的列表项），oneShot 的回调执行一次后移除
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    private Callback mCallback;

    /// <summary>
    /// 执行一次后从列表中移除
    /// </summary>
    internal bool oneShot;

    private EventDelegate(Callback callback, bool oneShot)
    {
        mCallback = callback;
        this.oneShot = oneShot;
    }

    /// <summary>
    /// 依次执行列表中的回调；回调里可以增删列表
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        // i advances only when the current item stays in place.
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            del.mCallback();
            // The callback may have removed itself or others from the list.
            if (i >= list.Count || list[i] != del)
            {
                // i is not advanced, so whatever moved into slot i runs next.
                continue;
            }
            if (del.oneShot)
            {
                // Removed only after it has run, and only if the callback left it in place.
                list.RemoveAt(i);
                continue;
            }
            ++i;
        }
    }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        Add(list, callback, false);
    }

    /// <summary>
    /// 已存在的回调不重复添加
    /// </summary>
    public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        // Delegates are compared by target and method. For a callback already in the list, the
        // oneShot flag is not changed.
        if (IndexOf(list, callback) < 0)
        {
            list.Add(new EventDelegate(callback, oneShot));
        }
    }

    /// <summary>
    /// 清空列表，只留下这一个回调
    /// </summary>
    public static void Set(List<EventDelegate> list, Callback callback)
    {
        // oneShot callbacks are dropped as well.
        list.Clear();
        list.Add(new EventDelegate(callback, false));
    }

    public static void Remove(List<EventDelegate> list, Callback callback)
    {
        int index = IndexOf(list, callback);
        if (index >= 0)
        {
            // Add keeps callbacks unique, so removing the first match removes the callback
            // entirely.
            list.RemoveAt(index);
        }
    }

    /// <summary>
    /// 把 from 中还在的回调加回 list（动画结束时重新登记非 oneShot 的回调）
    /// </summary>
    internal static void AddRange(List<EventDelegate> list, List<EventDelegate> from)
    {
        foreach (EventDelegate del in from)
        {
            // Goes through Add, so callbacks registered again meanwhile are not doubled, and the
            // newer ones stay first.
            Add(list, del.mCallback, del.oneShot);
        }
    }

    private static int IndexOf(List<EventDelegate> list, Callback callback)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].mCallback == callback)
            {
                return i;
            }
        }
        return -1;
    }
}
