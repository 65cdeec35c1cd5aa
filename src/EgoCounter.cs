/// <summary>
/// Counts entries minus exits, clamping surplus exits at zero; HasCounter is true while the count
/// is positive.
/// </summary>
public class EgoCounter
{
    private int _counter;

    public void EnterOnce()
    {
        _counter++;
    }

    public void ExitOnce()
    {
        _counter--;
        if (_counter < 0)
        {
            _counter = 0;
        }
    }

    public bool HasCounter => _counter > 0;
}
