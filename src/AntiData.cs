/// <summary>
/// Plain holder for devWidth, devHeight and userId, with no logic.
/// </summary>
public class AntiData
{
    public float devWidth;
    public float devHeight;
    public string userId;
}
