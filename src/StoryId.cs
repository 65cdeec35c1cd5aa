/// <summary>
/// 剧情要点
/// </summary>
public enum StoryId
{
    none,
}
