/*
 * Passes the worker's ProgressState object itself to status handlers, so they read its current
 * values.
 */
using System;

public sealed class StatusEventArgs : EventArgs
{
    private ProgressState state;

    public StatusEventArgs(ProgressState state)
    {
        this.state = state;
    }

    public ProgressState GetState()
    {
        return this.state;
    }
}

public delegate void StatusHandler(object sender, StatusEventArgs e);
