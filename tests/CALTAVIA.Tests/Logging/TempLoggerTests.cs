/*
 * Checks the static logger brought in by the static using: Initialize points it at a root folder
 * and a division type, LogInner writes lines, and FinalShutdown ends it. Each test makes its own
 * fresh root under the temp folder. The collection attribute keeps these tests from running at the
 * same time, since they share the logger's static state.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static System.TempLogger_;

namespace CALTAVIA.Tests.Logging;

[Collection("TempLogger")]
public class TempLoggerTests
{
    private static string NewDir() => Path.Combine(Path.GetTempPath(), "cal-temp-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void LogInner_WritesEachLevelToItsFileInTheDivisionFolder_InOrder()
    {
        var root = NewDir();
        Initialize(root, FileDivType.Day);
        LogInner(KindSign.Error, "disk now");
        var div = Directory.GetDirectories(root).Single();
        // The Error line is read before shutdown, so it must be on disk once LogInner returns; the
        // line is a bracketed timestamp, then a bracketed number, then the message.
        Assert.Matches(@"^\[\d{4}-\d\d-\d\d [\d:.]+\] \[\d+\] disk now$", File.ReadAllLines(Path.Combine(div, "Error.log")).Single());

        for (var i = 0; i < 50; i++)
            LogInner(KindSign.Info, "line " + i);
        // Initialize was not given _debugLogger here, so this Debug line is expected to create no
        // file at all.
        LogInner(KindSign.Debug, "no debug");
        FinalShutdown();
        // Logged after FinalShutdown, this line must not reach Error.log, which still holds only
        // one line.
        LogInner(KindSign.Error, "after shutdown");

        var info = File.ReadAllLines(Path.Combine(div, "Info.log"));
        Assert.Equal(Enumerable.Range(0, 50).Select(i => "line " + i), info.Select(l => l.Substring(l.IndexOf("line", StringComparison.Ordinal))));
        Assert.False(File.Exists(Path.Combine(div, "Debug.log")));
        Assert.Single(File.ReadAllLines(Path.Combine(div, "Error.log")));
    }

    [Theory]
    [InlineData(FileDivType.Day, "yyyyMMdd")]
    [InlineData(FileDivType.Hour, "yyyyMMddHH")]
    [InlineData(FileDivType.Minute, "yyyyMMddHHmm")]
    public void Files_AreDividedByTheDivisionType(FileDivType type, string format)
    {
        var root = NewDir();
        Initialize(root, type, _debugLogger: true);
        // The folder name is taken from the time both before and after logging, so a run that
        // crosses a day, hour or minute boundary still passes.
        var before = DateTime.Now.ToString(format);
        LogInner(KindSign.Debug, "x");
        FinalShutdown();
        var name = Path.GetFileName(Directory.GetDirectories(root).Single());
        Assert.Contains(name, new[] { before, DateTime.Now.ToString(format) });
        Assert.True(File.Exists(Path.Combine(root, name, "Debug.log")));
    }

    [Fact]
    public void Initialize_RunsTheCleaner_ThatRemovesExpiredFilesAndTheirFolders()
    {
        var root = NewDir();
        var oldDir = Directory.CreateDirectory(Path.Combine(root, "20000101")).FullName;
        var oldFile = Path.Combine(oldDir, "Info.log");
        File.WriteAllText(oldFile, "old");
        // Ten minutes old against a five-minute expiry, so the cleaner, run every 50 ms, must
        // delete this file and then its emptied folder, while the fresh file stays.
        File.SetLastWriteTime(oldFile, DateTime.Now.AddMinutes(-10));
        var fresh = Path.Combine(root, "fresh.log");
        File.WriteAllText(fresh, "fresh");

        Initialize(root, _expireMinutes: 5, _cleanIntervalMS: 50);
        try
        {
            // Polls for up to five seconds, because the cleaner works in the background.
            Assert.True(SpinWait.SpinUntil(() => !Directory.Exists(oldDir), 5000));
            Assert.True(File.Exists(fresh));
        }
        finally
        {
            FinalShutdown();
        }
    }
}
