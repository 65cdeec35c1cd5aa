using UnityEngine;

/// <summary>
/// 项目自己通用MonoBehaviour基础脚本
/// </summary>
public class BaseObject : MonoBehaviour
{
    /// <summary>
    /// 标记是否已经调用过Start方法
    /// </summary>
    protected bool isStarted;

    #region  Unity自带的Monobehaviour方法
    /// <summary>
    /// 在脚本实例被加载时执行
    /// 禁用button等其他事件,不要在awake中传参
    /// 适合用于初始化资源，赋值资源
    /// </summary>
    private void Awake()
    {
        // Subclasses override these hooks, not Awake or Start; these methods are private, so
        // declaring them again in a subclass would hide the hook order.
        OnReadyAwake();
        OnAwake();
    }

    /// <summary>
    /// 在第一次帧更新之前执行(active 才会被调用)
    /// 抽象父类能写的和脚本启动无关，如 加载窗口配置，
        // 添加事件监听器，
        // 播放视效等
    /// </summary>
    private void Start()
    {
        // isStarted becomes true only after OnReadyStart, so during that hook it is still
        // false.
        OnReadyStart();
        isStarted = true;
        OnStart();
    }

    /// <summary>
    /// 绘制场景时执行
    /// </summary>
    void OnDrawGizmos()
    {
        // Gizmo hooks run only in the editor.
        OnGizmosHandle();
    }

    /// <summary>
    /// 绘制场景时在被选中时执行
    /// </summary>
    void OnDrawGizmosSelected()
    {
        OnGizmosSelectedHandle();
    }
    #endregion

    /// <summary>
    /// 判断是否已销毁
    /// </summary>
    /// <returns></returns>
    public bool IsDestroyed()
    {
        //如果是自己定义的类，这样判断
        return this == null;
    }

    #region protected（用户拓展需要继承的方法）

    /// <summary>
    /// Awake 前执行，要早于Awake执行。
    /// 此阶段尽可能少做改变，只定义变量，不应该对组件进行操作。
    /// </summary>
    protected virtual void OnReadyAwake()
    {
    }

    /// <summary>
    /// Awake时执行
    /// </summary>
    protected virtual void OnAwake()
    {
    }

    /// <summary>
    /// Start前执行，需要在Start执行之前处理的逻辑
    /// 此阶段可以开始对组件进行修改
    /// </summary>
    protected virtual void OnReadyStart()
    {
    }

    /// <summary>
    /// Start时执行
    /// </summary>
    protected virtual void OnStart()
    {
    }

   

    /// <summary>
    /// OnEnable 时执行
    /// </summary>
    protected virtual void OnEnable()
    {
    }

    /// <summary>
    /// OnDisable 时执行
    /// </summary>
    protected virtual void OnDisable()
    {
    }

    /// <summary>
    /// OnDestroy 时执行
    /// </summary>
    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// OnDrawGizmos 时执行
    /// </summary>
    protected virtual void OnGizmosHandle()
    {
    }

    /// <summary>
    /// OnDrawGizmosSelected 时执行
    /// </summary>
    protected virtual void OnGizmosSelectedHandle()
    {
    }

    #endregion
}
