/// <summary>
/// 示例红点显示
/// </summary>
public class ExampleRedPointShowPath : BaseObject
{
    /// <summary>
    /// 红点文本
    /// </summary>
    public LocalizationLabel redPointLabel;
    /// <summary>
    /// 红点节点
    /// </summary>
    public RedPointItem redPointItem;
    
    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateText();
    }
    
    /// <summary>
    /// 更新文本
    /// </summary>
    public void UpdateText()
    {
        // Shows the item's own path as its label.
        redPointLabel.ChangeText(redPointItem.redPointPath);
    }
}
