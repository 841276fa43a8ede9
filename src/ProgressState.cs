/// <summary>
/// Written by the worker thread and read by the UI timer; the Done flag is volatile, so each side
/// sees the other's latest value.
/// </summary>
public sealed class ProgressState
{
    // Fields
    private string filePath;
    private int counter;
    private volatile bool success;

    // Methods
    public ProgressState()
    {
        this.Reset();
    }

    public ProgressState(string PathInProgress, int Percentage)
    {
        this.filePath = PathInProgress;
        this.counter = Percentage;
        this.success = false;
    }

    public void Reset()
    {
        this.filePath = string.Empty;
        this.counter = 0;
        this.success = false;
    }

    public string GetMessage()
    {
        return filePath;
    }

    public void SetMessage(string value)
    {
        filePath = value;
    }

    public int GetPercent()
    {
        return counter;
    }

    public void SetPercent(int value)
    {
        counter = value;
    }

    /// <summary>
    /// Done also serves as the stop request checked by FileProcessor between items.
    /// </summary>
    public bool GetDone()
    {
        return success;
    }

    public void SetDone(bool value)
    {
        success = value;
    }
}
