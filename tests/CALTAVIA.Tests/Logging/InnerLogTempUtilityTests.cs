/*
 * Checks the obsolete file logger and its generic queue. Direct writes land at once in a dated
 * file named after the sign under dir/logs. Queued writes land in order once RunConsumeTask has
 * started the consumer, and standard writes get a time prefix in a file without a sign. A consumer
 * that throws does not lose its message.
 */
using System.IO;
using System.Linq;
using System.Threading;
using CALTAVIA.Logger;
using Xunit;

#pragma warning disable CS0618 // InnerLogTempUtility is marked obsolete

namespace CALTAVIA.Tests.Logging;

public class InnerLogTempUtilityTests
{
    [Fact]
    public void WriteLog_AndTheQueuedWriters_WriteToTheSignsFileUnderTheGlobalFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "cal-inner-" + Guid.NewGuid().ToString("N"));
        var log = new InnerLogTempUtility(dir);
        log.WriteLog("now", "orders");
        // The file name is the current date as yyyyMMdd, an underscore and the sign.
        var file = Path.Combine(dir, "logs", $"{DateTime.Now:yyyyMMdd}_orders.log");
        Assert.Equal(new[] { "now" }, File.ReadAllLines(file));

        // Queued writes are only taken off the queue once the consumer task runs.
        log.RunConsumeTask();
        for (var i = 0; i < 20; i++)
            log.WriteLogAsync("queued " + i, "orders");
        log.WriteLogStandard("standard");
        var plain = Path.Combine(dir, "logs", $"{DateTime.Now:yyyyMMdd}.log");
        // 21 lines: the direct "now" and the 20 queued ones, which arrive in the order they were
        // sent.
        Assert.True(SpinWait.SpinUntil(() => File.Exists(plain) && File.ReadAllLines(plain).Length == 1 && File.ReadAllLines(file).Length == 21, 5000));
        Assert.Equal(Enumerable.Range(0, 20).Select(i => "queued " + i), File.ReadAllLines(file).Skip(1));
        // The standard line has no sign, so it goes to the plain dated file with a "[yyyy-MM-dd
        // time]" prefix.
        Assert.Matches(@"^\[\d{4}-\d\d-\d\d [\d:.]+\] standard$", File.ReadAllLines(plain).Single());
    }

    [Fact]
    public void InnerQueueUtility_KeepsAMessageItsConsumerFailedOn_ForTheNextRound()
    {
        var queue = new InnerQueueUtility<int>();
        var seen = new System.Collections.Concurrent.ConcurrentQueue<int>();
        var failOnce = 1;
        // The consumer throws once on message 1; the queue keeps that message and hands it over
        // again.
        queue.ConsumeMsgTask(m =>
        {
            if (m == 1 && Interlocked.Exchange(ref failOnce, 0) == 1)
                throw new IOException("busy");
            seen.Enqueue(m);
        });
        Assert.True(queue.ProduceMsg(1));
        // failOnce at 0 means the failing attempt on 1 has happened.
        Assert.True(SpinWait.SpinUntil(() => failOnce == 0, 5000));

        queue.ProduceMsg(2);
        Assert.True(SpinWait.SpinUntil(() => seen.Count == 2, 5000));
        // The put-back may land behind 2 (the failure is seen before the message is queued again).
        Assert.Equal(new[] { 1, 2 }, seen.OrderBy(m => m));
    }
}
