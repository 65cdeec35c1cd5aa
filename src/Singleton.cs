/// <summary>
/// 单例基类：第一次访问 Instance 时创建
/// </summary>
public class Singleton<T> where T : class
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // nonPublic true lets T keep its constructor private.
                _instance = (T)System.Activator.CreateInstance(typeof(T), true);
            }
            return _instance;
        }
    }
}
