/*
 * Actions and async functions run repeatedly on a timer. Each is registered as a TaskEntry in a
 * shared static list and identified by the ID that Queue returns. An entry's timer fires once and
 * is rearmed only after the tick ends, so runs of one entry never overlap and the gap is the
 * interval plus the run time. Dequeue removes and stops one entry; Shutdown stops them all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Timer = System.Timers.Timer;

namespace System;

/// <summary>
/// 持久化任务 工作程序
/// </summary>
public class PersistentTaskWorker
{
    internal class TaskEntry
    {
        private Timer TickTimer { get; set; }
        public string TaskId { get;  set; }

        double IntervalMS { get;  set; }
        object LastRunId { get;  set; }
        Action TickMethod { get;  set; }
        Threading.SemaphoreSlim TickLock { get;  set; }
        Func<Task> TickMethodAsync { get;  set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskEntry(double _intervalMS, DateTime? _startTime = null)
        {
            //this timer is not a high-resolution timer
            this.IntervalMS = _intervalMS;
            // AutoReset is off because RunTick rearms the timer after the work is done. A start
            // time sets the first wait (at least 1 ms, so a past time runs at once); RunTick then
            // rearms with the interval.
            TickTimer = new Timer(_intervalMS);
            TickTimer.AutoReset = false;
            TickTimer.Elapsed += OnTimerElapsed;

            if (_startTime != null)
                TickTimer.Interval = Math.Max(1, (_startTime.Value.ToUniversalTime() - DateTime.UtcNow).TotalMilliseconds);
            TickTimer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AddTick(Action _tickMethod)
        {
            TickMethod = _tickMethod;
            // TaskId is set here, not in the constructor, so an entry has an ID only after an Add
            // call; Dequeue looks up this ID.
            return this.TaskId = Guid.NewGuid().ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AddAsyncTick(Func<Task> _tickMethodAsync)
        {
            TickMethodAsync = _tickMethodAsync;
            // A one-slot semaphore keeps two runs of TickMethodAsync from overlapping.
            this.TickLock = new System.Threading.SemaphoreSlim(1, 1);
            return this.TaskId = Guid.NewGuid().ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnTimerElapsed(object sender, Timers.ElapsedEventArgs o)
        {
            this.RunTick(sender, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        async void RunTick(object sender, Timers.ElapsedEventArgs o)
        {
            try
            {
                // When both are set, the async function wins; the action runs only when no async
                // function exists.
                if (TickMethodAsync == null)
                {
                    if (TickMethod != null)
                        TickMethod();
                }
                else
                {
                    await TickLock.WaitAsync().ConfigureAwait(false);
                    try
                    {

                        if (TickMethodAsync != null)
                            await TickMethodAsync().ConfigureAwait(false);

                    }
                    finally
                    {
                        TickLock.Release();
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"PersistentTaskWorker.TaskEntry id={TaskId} ex={ex}";

                // Errors from both paths are caught and logged, so the timer still rearms.
                AppRuntime.Log.Error(errorMessage);
            }
            finally
            {
                this.LastRunId = Guid.NewGuid();
                // The timer is read once and skipped if Stop already set it to null, so a tick
                // that was running when the entry stopped does not restart it. Stop takes the
                // same lock, so it cannot dispose the timer between this check and the restart.
                lock (this)
                {
                    var timer = this.TickTimer;
                    if (timer != null)
                    {
                        timer.Interval = this.IntervalMS;
                        timer.Start();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            lock (this)
            {
                if (TickTimer != null)
                {
                    TickTimer.Stop();
                    TickTimer.Dispose();

                }
                // Setting this to null is what keeps RunTick's finally from rearming the timer.
                TickTimer = null;
            }

            if (TickLock != null)
                TickLock.Dispose();
            TickLock = null;
        }
    }

    /// <summary>
    /// Shared by all callers; every read or change happens under SyncRoot.
    /// </summary>
    static List<TaskEntry> _entries = new List<TaskEntry>();
    static object SyncRoot { get; set; } = new object();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string Queue(Action _tickMethod, double _intervalMS, DateTime? _startTime = null)
    {
        var entry = new TaskEntry(_intervalMS, _startTime);
        var id = entry.AddTick(_tickMethod);
        lock (SyncRoot)
        {
            _entries.Add(entry);
        }

        return id;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string Queue(Func<Task> _tickMethodAsync, double _intervalMS, DateTime? _startTime = null)
    {
        var entry = new TaskEntry(_intervalMS, _startTime);
        var id = entry.AddAsyncTick(_tickMethodAsync);
        lock (SyncRoot)
        {
            _entries.Add(entry);
        }

        return id;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Dequeue(string _id)
    {
        TaskEntry entry;
        lock (SyncRoot)
        {
            // An unknown ID matches nothing and the call does nothing; Stop runs outside the
            // lock.
            entry = _entries.FirstOrDefault(x => x.TaskId == _id);
            if (entry != null)
                _entries.Remove(entry);
        }

        if (entry != null)
            entry.Stop();

    }

    /// <summary>
    /// 关闭
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Shutdown()
    {
        List<TaskEntry> oldEntries;
        lock (SyncRoot)
        {
            // The list is swapped for a new one under the lock and the old entries are stopped
            // outside it, so entries queued during shutdown go into the new list and keep running.
            oldEntries = _entries;
            _entries = new List<TaskEntry>();
        }

        if (oldEntries != null)
        {
            foreach (var item in oldEntries)
            {
                item.Stop();
            }
        }
    }
}
