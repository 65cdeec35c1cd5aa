using UnityEngine;
/// <summary>
/// 切换父对象
/// </summary>
public class ChangeParentTrigger : TriggerObject
{
	/// <summary>
	/// 当前对象
	/// </summary>
	public Transform target;
    /// <summary>
    /// 新的父对象
    /// </summary>
    public Transform newParent;

    public bool setPositionZero = false;
    
	/// <summary>
	/// 当处理逻辑
	/// </summary>
	protected override void TurnOnHandle()
	{
		base.TurnOnHandle();
        // With setPositionZero false the world position is kept; true keeps the local values under
        // the new parent instead.
        target.SetParent(newParent,!setPositionZero);
	}
}
