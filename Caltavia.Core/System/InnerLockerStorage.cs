/*
 * Named in-process locks live in a fixed array of slots, each holding a Locker with a key, the
 * owning call's poll ID and a release time. Lock and LockAsync poll TryAcquire under a monitor on
 * the array until the key is free, run the worker, then clear the slot through Release. A timer
 * started by the constructor clears slots whose release time has passed by the expiration span and
 * reports through the optional callback. Shutdown only stops that timer.
 */
using System;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Timer = System.Timers.Timer;

namespace System;

/// <summary>
/// 内部锁
/// </summary>
public partial class InnerLockerStorage
{
    /// <summary>
    /// Slots hold Locker instances or null. The array object itself is the monitor that guards
    /// acquisition and cleanup.
    /// </summary>
    object[] _lockers;
    Timer _cleanupTimer;

    /// <summary>
    /// The defaults are 1,800,000 ms (30 minutes) of expiration and a cleanup tick every 600,000 ms
    /// (10 minutes).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public InnerLockerStorage(double lockExpirationMS = 1800000, double intervalMS = 600000, Action<bool, string, Exception> call = null)
    {
        Initialize(lockExpirationMS, intervalMS, call);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Release(string key, string pollID)
    {
        // The slot is cleared under the monitor, and only while this call's poll ID still holds
        // it, so a holder that outlived its expiry does not free a later owner's lock.
        lock (_lockers)
        {
            var @lock = FindLocker(key, out int index);
            if (@lock != null && @lock.PollID == pollID)
            {
                _lockers[index] = null;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    Locker FindLocker(string key, out int index)
    {
        // index stays 0 when nothing matches, so callers must test the returned locker for null
        // before using index.
        index = 0;
        for (var i = 0; i < _lockers.Length; i++)
        {
            var locker = _lockers[i] as Locker;
            if (locker != null && locker.LockKey == key)
            {
                index = i;
                return locker;
            }
        }
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    bool TryAcquire(string key, string pollID, bool renewOnly = false)
    {
        for (var i = 0; i < _lockers.Length; i++)
        {
            var @lock = _lockers[i] as Locker;

            if (@lock != null && @lock.LockKey == key)
            {
                // A matching poll ID means this same call already holds the key, so the release
                // time is pushed out by LockExpirationMS and the call succeeds. Any other owner
                // makes the caller wait.
                if (@lock.PollID == pollID)
                {
                    @lock.ReleaseTime = DateTime.UtcNow.AddMilliseconds(@lock.LockExpirationMS);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        // With renewOnly, an existing hold can be extended but no new one is created.
        if (renewOnly)
            return false;

        for (var i = 0; i < _lockers.Length; i++)
        {
            if (_lockers[i] == null)
            {
                // The new Locker is built from this storage, the key and the poll ID, and it takes
                // the first empty slot, so freed slots are reused in array order. With every slot
                // held, the caller waits until one is freed.
                _lockers[i] = new Locker(this, key, pollID);
                return true;
            }
        }
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public T LockSafe<T>(string key, Func<T> worker)
    {
        // The worker's value is captured through the delegate and returned after Lock finishes;
        // exceptions propagate as in Lock.
        var result = default(T);
        Lock<T>(key, delegate
        {
            result = worker();
            return result;
        });
        return result;
    }

    /// <summary>
    /// 同步阻塞方式的 锁
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public T Lock<T>(string key, Func<T> worker)
    {
        if (string.IsNullOrEmpty(key))
            throw new ArgumentNullException(nameof(key));
        if (worker == null)
            throw new ArgumentNullException(nameof(worker));

        // Each call gets a fresh poll ID, so a second Lock on the same key, even on the same
        // thread, counts as another owner and waits.
        string pollID = Guid.NewGuid().ToString();
        SpinWait spinWait = default(SpinWait);
        while (true)
        {
            // TryAcquire runs only inside the monitor, so its check and insert cannot interleave
            // with other acquirers or the cleanup tick.
            lock (_lockers)
            {
                if (TryAcquire(key, pollID))
                {
                    break;
                }
            }
            // SpinWait moves from busy spinning to yielding; with a debugger attached, each
            // yielding step is preceded by a 100 ms sleep.
            if (spinWait.NextSpinWillYield && Debugger.IsAttached)
                Thread.Sleep(100);
            spinWait.SpinOnce();
        }
        try
        {
            return worker();
        }
        finally
        {
            // Release runs in finally, so the slot is freed even when the worker throws, and the
            // exception still reaches the caller.
            this.Release(key, pollID);
        }
    }

    /// <summary>
    /// 异步锁
    /// 
    /// 可以嵌套调用（相同线程）
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public async Task<T> LockAsync<T>(string key, Func<Task<T>> worker)
    {
        // Unlike Lock, the arguments are not checked. Waiting uses Task.Delay, retrying every 100
        // ms, without blocking a thread.
        var pollID = Guid.NewGuid().ToString();
        while (true)
        {
            lock (_lockers)
            {
                if (TryAcquire(key, pollID))
                {
                    break;
                }
            }

            if (Debugger.IsAttached)
            {
                Thread.Sleep(100); //异步调用 TPL的Thead 不能 Thread.Sleep()，这样会先请求再慢慢
            }
            else
            {
                await Task.Delay(100).ConfigureAwait(false);
            }
        }
        try
        {
            return await worker();
        }
        finally
        {
            this.Release(key, pollID);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Initialize(double lockExpirationMS = 1800000, double intervalMS = 600000, Action<bool, string, Exception> call = null)
    {
        // Const.LockerSlotCount fixes the number of slots, and the array is never resized.
        _lockers = new object[Const.LockerSlotCount];
        _lockExpirationMS = lockExpirationMS;
        _cleanupTimer = new Timer(intervalMS);
        _cleanupTimer.Elapsed += delegate (object s, ElapsedEventArgs evt)
        {
            // An exception during a tick is passed to call together with the keys still held, and
            // the timer keeps running.
            try
            {
                lock (_lockers)
                {
                    // This snapshot serves both the expiry pass and the callback, so the callback
                    // lists the keys of every locker present at the start of the tick, not only
                    // the expired ones.
                    var snapshot = _lockers.OfType<Locker>().ToList();
                    bool hasRelease = false;
                    foreach (var locker in snapshot)
                    {
                        // A locker is dropped once the current time is at least lockExpirationMS
                        // past its ReleaseTime. With the defaults, ReleaseTime T is removed by the
                        // first tick at or after T + 30 minutes, up to 10 minutes later.
                        if (DateTime.UtcNow.Subtract(locker.ReleaseTime).TotalMilliseconds is double elapsedMS && elapsedMS >= lockExpirationMS)
                        {
                            for (var n = 0; n < _lockers.Length; n++)
                            {
                                if (_lockers[n] == locker)
                                {
                                    hasRelease = true;
                                    _lockers[n] = null;
                                    break;
                                }
                            }
                        }
                    }
                    if (hasRelease && call != null)
                    {
                        snapshot.ForEach(delegate (Locker lo)
                        {
                            if (lo.ExtraData == null)
                            {
                                return;
                            }

                            // Searches for an ExtraData item of lo that equals, by ==, an item of
                            // any other locker still in the array. On a hit it nulls that item of
                            // lo.ExtraData, compacts the array and returns true, and the while
                            // loop repeats until nothing matches.
                            bool RemoveSharedData()
                            {
                                for (var k = 0; k < lo.ExtraData.Length; k++)
                                {
                                    for (var i = 0; i < _lockers.Length; i++)
                                    {
                                        var lo2 = _lockers[i] as Locker;
                                        if (lo2 != null && lo2 != lo && lo2.ExtraData != null)
                                        {
                                            for (var n = 0; n < lo2.ExtraData.Length; n++)
                                            {
                                                for (var li = 0; li < lo.ExtraData.Length; li++)
                                                {
                                                    if (lo2.ExtraData[n] == lo.ExtraData[li])
                                                    {
                                                        if (lo.ExtraData.Length >= li + 1)
                                                        {
                                                            lo.ExtraData[li] = null;
                                                            lo.ExtraData = lo.ExtraData.Where(item =>
                                                            {
                                                                return item != null;
                                                            }).ToArray();
                                                            return true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                return false;
                            }

                            while (RemoveSharedData())
                            {
                            }
                        });
                        // The callback runs on its own task, outside the monitor, with false, the
                        // key list and a null exception; an error while scheduling it is
                        // swallowed.
                        try { Task.Factory.StartNew(() => call(false, "LockID:" + string.Join(",", snapshot.Select(x => x.LockKey)), null)); } catch { }
                    }
                }
            }
            catch (Exception ex) { call?.Invoke(false, "LockID:" + string.Join(",", _lockers.OfType<Locker>().Select(x => x.LockKey)), ex); }
        };
        // AutoReset keeps the tick firing every intervalMS until Shutdown; ticks run on
        // thread-pool threads and are serialised only by the monitor.
        _cleanupTimer.AutoReset = true;
        _cleanupTimer.Start();
    }

    /// <summary>
    /// 结束
    /// 请在项目退出时调用,建议挂载在退出事件上
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Shutdown()
    {
        // Held slots stay in place, and Lock keeps working afterwards, but expired slots are no
        // longer cleared.
        _cleanupTimer.Stop();
    }
}
