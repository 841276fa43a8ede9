/*
 * Base for background jobs. Start runs the overridden Run on a new thread, and a Windows Forms
 * timer polls that thread every 600 ms by default. While the thread lives, each tick raises the
 * status event with the shared ProgressState if scanning is enabled. Once the thread has ended,
 * the timer stops and the finished event reports the Done flag. Run implementations poll IsDone to
 * honour a stop request made through SetDone.
 */
using System;
using System.Threading;
using System.Windows.Forms;

public class WorkerBase
{
    // Fields
    private FinishedHandler FinishedEvent;
    private StatusHandler StatusEvent;
    private Thread ProcessingThread;
    private bool running;
    private bool scanEnabled;
    private ProgressState ProgressObject;
    /// <summary>
    /// A Windows Forms timer, so its ticks, and the events raised from them, run on the thread that
    /// owns the message loop.
    /// </summary>
    private System.Windows.Forms.Timer AliveTimer;

    public WorkerBase()
    {
        this.AliveTimer = new System.Windows.Forms.Timer();
        this.ProgressObject = new ProgressState();
        this.AliveTimer.Interval = 600;
        this.AliveTimer.Tick += new EventHandler(OnTimerTick);
        this.AliveTimer.Enabled = false;
        this.scanEnabled = false;
        this.running = false;
    }

    /// <summary>
    /// Lock-free subscribe: combines the handler with the current list and retries if another
    /// thread changed the field between the read and the exchange.
    /// </summary>
    public void AddFinishedHandler(FinishedHandler Event)
    {
        FinishedHandler oldHandler;
        FinishedHandler comparand;
        do
        {
            oldHandler = FinishedEvent;
            FinishedHandler newHandler = (FinishedHandler)Delegate.Combine(oldHandler, Event);
            comparand = Interlocked.CompareExchange(ref FinishedEvent, newHandler, oldHandler);
        }
        while (comparand != oldHandler);
    }

    public void RemoveFinishedHandler(FinishedHandler Event)
    {
        FinishedHandler oldHandler;
        FinishedHandler comparand;
        do
        {
            oldHandler = FinishedEvent;
            FinishedHandler newHandler = (FinishedHandler)Delegate.Remove(oldHandler, Event);
            comparand = Interlocked.CompareExchange(ref FinishedEvent, newHandler, oldHandler);
        }
        while (comparand != oldHandler);
    }

    protected virtual void RaiseFinished(FinishedEventArgs e)
    {
        // Read once, so a handler removed on another thread cannot leave a null to call.
        FinishedHandler handler = this.FinishedEvent;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    public void AddStatusHandler(StatusHandler Event)
    {
        StatusHandler oldHandler;
        StatusHandler comparand;
        do
        {
            oldHandler = StatusEvent;
            StatusHandler newHandler = (StatusHandler)Delegate.Combine(oldHandler, Event);
            comparand = Interlocked.CompareExchange(ref StatusEvent, newHandler, oldHandler);
        }
        while (comparand != oldHandler);
    }

    public void RemoveStatusHandler(StatusHandler Event)
    {
        StatusHandler oldHandler;
        StatusHandler comparand;
        do
        {
            oldHandler = StatusEvent;
            StatusHandler newHandler = (StatusHandler)Delegate.Remove(oldHandler, Event);
            comparand = Interlocked.CompareExchange(ref StatusEvent, newHandler, oldHandler);
        }
        while (comparand != oldHandler);
    }

    protected virtual void RaiseStatus(StatusEventArgs e)
    {
        StatusHandler handler = this.StatusEvent;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    public int GetTickInterval()
    {
        return this.AliveTimer.Interval;
    }

    public void SetTickInterval(int value)
    {
        this.AliveTimer.Interval = value;
    }

    public bool IsRunning()
    {
        return this.running;
    }

    public bool IsDone()
    {
        return this.ProgressObject.GetDone();
    }

    public void SetDone(bool value)
    {
        this.ProgressObject.SetDone(value);
    }

    public bool IsScanEnabled()
    {
        return this.scanEnabled;
    }

    /// <summary>
    /// Enabling status reports also clears the progress message, the percent and the Done flag.
    /// </summary>
    public void SetScanEnabled(bool value)
    {
        this.scanEnabled = value;
        if (value) ProgressObject.Reset();
    }

    public ProgressState GetState()
    {   // the structure that contains the values returned to the progress bar.
        return this.ProgressObject;
    }

    private void OnTimerTick(object Sender, System.EventArgs e)
    {
        // ProcessingThread is null before the first Start, so the finished event cannot fire
        // before a thread has run.
        if (ProcessingThread != null && !ProcessingThread.IsAlive)
        {   // The thread is complete or stopped
            this.AliveTimer.Enabled = false;
            running = false;
            // Done is true only if something called SetDone, so a run that ends by itself is
            // reported as not canceled.
            this.RaiseFinished(new FinishedEventArgs(ProgressObject.GetDone()));
        }
        else if (this.scanEnabled) this.RaiseStatus(new StatusEventArgs(ProgressObject));
    }

    public void Start()
    {
        // A second Start while a run is in progress is ignored.
        if (!this.running)
        {
            this.running = true;
            // A fresh ProgressState per run clears Done from any earlier stop. Code that reads
            // progress must fetch it through GetState after Start rather than keep an older
            // instance.
            ProgressObject = new ProgressState();

            ProcessingThread = new Thread(new ParameterizedThreadStart(this.Run));
            // The worker itself is passed as Run's argument.
            ProcessingThread.Start(this);

            this.AliveTimer.Enabled = true;
        }
    }

    public void Abort()
    {
        try { ProcessingThread.Abort(); }
        catch (Exception exception) { MessageBox.Show(exception.Message, "حصل خطأ", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
    }

    /// <summary>
    /// Subclasses override this to do their work on the worker thread.
    /// </summary>
    protected virtual void Run(object Sender) 
    { 
        /* This function is designed to be redefinition */ 
    }
}
