using System;

public sealed class FinishedEventArgs : EventArgs
{
    private bool IsCanceled;

    public FinishedEventArgs(bool IsCanceled)
    {
        this.IsCanceled = IsCanceled;
    }

    /// <summary>
    /// Returns the constructor flag; WorkerBase passes the progress Done state.
    /// </summary>
    public bool GetSucceeded()
    {
        return this.IsCanceled;
    }
}

public delegate void FinishedHandler(object sender, FinishedEventArgs e);
