/// <summary>
/// Written by the worker thread and read by the UI timer; the Done flag is volatile, so each side
/// sees the other's latest value.
/// </summary>
public sealed class ProgressState
{
    // Fields
    private string message;
    private int percent;
    private volatile bool done;

    // Methods
    public ProgressState()
    {
        this.Reset();
    }

    public ProgressState(string PathInProgress, int Percentage)
    {
        this.message = PathInProgress;
        this.percent = Percentage;
        this.done = false;
    }

    public void Reset()
    {
        this.message = string.Empty;
        this.percent = 0;
        this.done = false;
    }

    public string GetMessage()
    {
        return message;
    }

    public void SetMessage(string value)
    {
        message = value;
    }

    public int GetPercent()
    {
        return percent;
    }

    public void SetPercent(int value)
    {
        percent = value;
    }

    /// <summary>
    /// Done also serves as the stop request checked by FileProcessor between items.
    /// </summary>
    public bool GetDone()
    {
        return done;
    }

    public void SetDone(bool value)
    {
        done = value;
    }
}
