using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// 只读显示：字段在Inspector中显示但不能编辑
    /// </summary>
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}
