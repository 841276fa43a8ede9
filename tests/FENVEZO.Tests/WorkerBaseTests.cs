/*
 * Checks the WorkerBase life cycle with GateWorker, whose Run blocks on a ManualResetEvent until
 * the test opens it, so the test decides how long the worker stays running. Status events come
 * from timer ticks on the message loop and only while scanning is enabled. Finished comes once
 * after Run returns.
 */
using System.Threading;
using Xunit;

/// <summary>
/// Background work with progress events, as every worker of the program runs.
/// </summary>
public class WorkerBaseTests
{
    private sealed class GateWorker : WorkerBase
    {
        public readonly ManualResetEvent Gate = new ManualResetEvent(false);
        /// <summary>
        /// Run is counted with Interlocked because it runs in the background, not on the test's
        /// thread.
        /// </summary>
        public int Runs;

        protected override void Run(object Sender)
        {
            Interlocked.Increment(ref this.Runs);
            this.Gate.WaitOne();
        }
    }

    [Fact]
    public void StartIsIgnoredWhileRunningStatusFollowsScanAndFinishedComesOnce()
    {
        GateWorker worker = new GateWorker();
        worker.SetTickInterval(20);
        worker.SetScanEnabled(true);
        int statuses = 0;
        int finishes = 0;
        worker.AddStatusHandler((sender, e) => statuses++);
        worker.AddFinishedHandler((sender, e) => finishes++);

        worker.Start();
        // This second Start comes while Run is still blocked, so it must not start Run again, and
        // Runs stays 1.
        worker.Start();
        // Two status events show that the timer keeps ticking while Run is blocked, and Finished
        // must not have come yet.
        TestSupport.PumpUntil(() => statuses >= 2);
        Assert.Equal(0, finishes);
        worker.Gate.Set();
        TestSupport.PumpUntil(() => finishes == 1);
        // Later ticks raise nothing more.
        Thread.Sleep(100);
        System.Windows.Forms.Application.DoEvents();

        Assert.Equal(1, worker.Runs);
        Assert.Equal(1, finishes);
        Assert.False(worker.IsRunning());
    }

    [Fact]
    public void NoStatusWhileScanIsOff()
    {
        GateWorker worker = new GateWorker();
        worker.SetTickInterval(20);
        int statuses = 0;
        worker.AddStatusHandler((sender, e) => statuses++);
        bool finished = false;
        worker.AddFinishedHandler((sender, e) => finished = true);

        worker.Start();
        // 100 ms at a 20 ms interval leaves room for several ticks, yet with scanning off none of
        // them raise Status.
        Thread.Sleep(100);
        System.Windows.Forms.Application.DoEvents();
        worker.Gate.Set();
        TestSupport.PumpUntil(() => finished);

        Assert.Equal(0, statuses);
    }
}
