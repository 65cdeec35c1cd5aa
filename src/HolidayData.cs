/// <summary>
/// Plain data with an int result and a msg string.
/// </summary>
public class HolidayData
{
    public int result;
    public string msg;
}
