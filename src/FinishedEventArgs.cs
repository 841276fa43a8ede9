using System;

public sealed class FinishedEventArgs : EventArgs
{
    private bool canceled;

    public FinishedEventArgs(bool IsCanceled)
    {
        this.canceled = IsCanceled;
    }

    /// <summary>
    /// Returns the constructor flag; WorkerBase passes the progress Done state, which a stop sets.
    /// </summary>
    public bool IsCanceled()
    {
        return this.canceled;
    }
}

public delegate void FinishedHandler(object sender, FinishedEventArgs e);
