/*
 * Checks a per-key lock store. At most one worker holds a given key at a time, and a worker that
 * throws still frees its key. LockAsync callers of one key queue behind its holder while other
 * keys pass. With 128 keys held, a new key waits. An expired hold is cleared and reported to the
 * callback until Shutdown. Each test builds its own storage and ends with Shutdown.
 */
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace CALTAVIA.Tests.Core;

public class InnerLockerStorageTests
{
    [Fact]
    public async Task Lock_LetsOneHolderPerKeyIn_AndFreesTheKeyWhenTheWorkerThrows()
    {
        var storage = new InnerLockerStorage();
        // inside counts the workers currently in the callback and most keeps the highest count
        // seen, so two overlapping holders of "k" would leave most at 2.
        int inside = 0, most = 0;
        await Task.WhenAll(Enumerable.Range(0, 8).Select(_ => Task.Run(() => storage.Lock("k", () =>
        {
            // Increment returns the count including this worker, so the first worker sees 1 and a
            // second concurrent one would see 2.
            most = Math.Max(most, Interlocked.Increment(ref inside));
            // The sleep widens the window in which an overlap between the 8 tasks would show.
            Thread.Sleep(5);
            return Interlocked.Decrement(ref inside);
        }))));
        Assert.Equal(1, most);

        // The worker's exception reaches the caller of Lock as thrown; LockSafe on the same key
        // then returning 7 shows the key was freed after the throw.
        Assert.Throws<InvalidOperationException>(() => storage.Lock<int>("k", () => throw new InvalidOperationException()));
        Assert.Equal(7, storage.LockSafe("k", () => 7));
        // An empty key is refused with ArgumentNullException before any worker runs.
        Assert.Throws<ArgumentNullException>(() => storage.Lock("", () => 0));
        storage.Shutdown();
    }

    [Fact]
    public async Task LockAsync_WaitsForTheHolderOfTheSameKeyOnly()
    {
        var storage = new InnerLockerStorage();
        // The first worker returns release.Task, so "k" stays held until release is set.
        var release = new TaskCompletionSource<int>();
        var first = storage.LockAsync("k", () => release.Task);
        var second = storage.LockAsync("k", () => Task.FromResult(2));

        // A different key is not held up by the pending holder of "k".
        Assert.Equal(3, storage.Lock("other", () => 3));
        // The pause gives second time to finish if it were not queued behind first.
        await Task.Delay(300);
        Assert.False(second.IsCompleted);

        // Completing release lets first return 1, after which second runs and returns 2.
        release.SetResult(1);
        Assert.Equal(1, await first);
        Assert.Equal(2, await second);
        storage.Shutdown();
    }

    [Fact]
    public async Task WithEverySlotHeld_ANewKeyWaitsForAFreeSlot()
    {
        var storage = new InnerLockerStorage();
        var release = new TaskCompletionSource<int>();
        // 128 distinct keys, each held by a worker pending on the same release task.
        var held = Enumerable.Range(0, 128).Select(i => storage.LockAsync("k" + i, () => release.Task)).ToList();
        var late = storage.LockAsync("new", () => Task.FromResult(1));
        // The next key cannot start while all 128 are held.
        Assert.False(late.IsCompleted);

        release.SetResult(0);
        // WhenAny returns late only if it completes before the 5 s delay, i.e. once the held keys
        // are let go.
        Assert.Same(late, await Task.WhenAny(late, Task.Delay(5000)));
        storage.Shutdown();
    }

    [Fact]
    public void AnExpiredLock_IsCleared_AndTheCallbackIsTold_UntilShutdown()
    {
        var calls = 0;
        var told = new TaskCompletionSource<(bool, string, Exception)>();
        // calls counts every report and told keeps the first one as (ok, message, exception).
        var storage = new InnerLockerStorage(50, 20, (ok, msg, ex) =>
        {
            Interlocked.Increment(ref calls);
            told.TrySetResult((ok, msg, ex));
        });
        using var hold = new ManualResetEventSlim();
        // The holder keeps "held" for up to 10 s, well past the point where it is treated as
        // expired.
        var holder = Task.Run(() => storage.Lock("held", () => hold.Wait(10000)));

        Assert.True(told.Task.Wait(5000));
        // An expired lock is reported as not ok, with the key as "LockID:held" and no exception.
        Assert.Equal((false, "LockID:held", (Exception)null), told.Task.Result);
        // The slot is free again while its first holder still runs.
        Assert.True(Task.Run(() => storage.Lock("held", () => 1)).Wait(5000));
        // Setting hold lets the first holder return so the task can finish.
        hold.Set();
        Assert.True(holder.Wait(5000));

        storage.Shutdown();
        // The sleeps let any report already under way land before calls is read, so only reports
        // after Shutdown would change it.
        Thread.Sleep(100);
        var before = Volatile.Read(ref calls);
        storage.Lock("late", () => { Thread.Sleep(300); return 0; });
        Thread.Sleep(100);
        Assert.Equal(before, Volatile.Read(ref calls));
    }
}
