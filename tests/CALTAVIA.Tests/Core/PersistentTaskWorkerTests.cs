/*
 * Checks a static worker that runs queued actions over and over. Queue returns an id and repeats
 * the action at the given interval, first at an optional start time. Dequeue stops one task and
 * Shutdown stops all of them. A failing async tick is logged at Error under the AppRuntime logger
 * and is run again. The class shares the "NLog" collection because one test replaces the
 * process-wide NLog configuration.
 */
using System.Threading;
using System.Threading.Tasks;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace CALTAVIA.Tests.Core;

[Collection("NLog")]
public class PersistentTaskWorkerTests
{
    [Fact]
    public void Queue_RunsTheActionAgainAndAgain_UntilDequeued()
    {
        var runs = 0;
        // A short interval, so several runs pile up within the wait.
        var id = PersistentTaskWorker.Queue(() => { Interlocked.Increment(ref runs); }, 10);
        Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref runs) >= 3, 5000));

        PersistentTaskWorker.Dequeue(id);
        var after = Volatile.Read(ref runs);
        Thread.Sleep(150);
        // A run already under way when Dequeue is called may still finish, so one extra increment
        // is allowed.
        Assert.InRange(Volatile.Read(ref runs), after, after + 1);
    }

    [Fact]
    public void Queue_WithAStartTime_RunsFirstAtThatTime()
    {
        var runs = 0;
        // The long interval leaves the start time as the only way to get a run within the 5 s
        // wait.
        var id = PersistentTaskWorker.Queue(() => { Interlocked.Increment(ref runs); }, 60000, DateTime.Now.AddMilliseconds(50));
        try { Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref runs) == 1, 5000)); }
        finally { PersistentTaskWorker.Dequeue(id); }
    }

    [Fact]
    public void AFailingAsyncTick_IsLoggedAsAnError_AndRunsAgain()
    {
        // The memory target keeps each "level|message" line logged under the AppRuntime logger
        // name.
        var target = new MemoryTarget("ptw") { Layout = "${level}|${message}" };
        var config = new LoggingConfiguration();
        config.AddRuleForAllLevels(target, nameof(AppRuntime));
        LogManager.Configuration = config;

        var runs = 0;
        var id = PersistentTaskWorker.Queue(async () =>
        {
            Interlocked.Increment(ref runs);
            await Task.Yield();
            throw new InvalidOperationException("tick failed");
        }, 10);
        try
        {
            // Waits both for a second run after the first failure and for a logged line that names
            // the task id.
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref runs) >= 2 && target.Logs.Any(l => l.Contains(id)), 5000));
        }
        finally
        {
            PersistentTaskWorker.Dequeue(id);
        }
        // The error line carries the task id and the exception's message.
        Assert.Contains(target.Logs.ToList(), l => l.StartsWith("Error|") && l.Contains(id) && l.Contains("tick failed"));
    }

    [Fact]
    public void Shutdown_StopsEveryQueuedTask()
    {
        var runs = 0;
        PersistentTaskWorker.Queue(() => { Interlocked.Increment(ref runs); }, 10);
        PersistentTaskWorker.Queue(async () => { Interlocked.Increment(ref runs); await Task.Yield(); }, 10);
        Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref runs) >= 4, 5000));

        PersistentTaskWorker.Shutdown();
        var after = Volatile.Read(ref runs);
        Thread.Sleep(150);
        // Each of the two tasks may finish one run already under way, so up to two extra
        // increments are allowed.
        Assert.InRange(Volatile.Read(ref runs), after, after + 2);
    }
}
