/*
 * Checks the logging facade: each kind of line goes to its own "Name_date.log" file under the root
 * folder and subfolder given to Initialize, with its level in brackets. DEBUG is dropped unless
 * debugLogger is on, autoWrap moves the time and level after the message, and expireDays removes
 * old files. FinalShutdown flushes before files are read. The class shares the "NLog" collection
 * because these loggers use the process-wide NLog configuration.
 */
using System.IO;
using System.Linq;
using CALTAVIA.Logger;
using Xunit;

namespace CALTAVIA.Tests.Logging;

[Collection("NLog")]
public class LoggingTests
{
    /// <summary>
    /// A fresh folder per test, so the files found belong to this test.
    /// </summary>
    private static string NewDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cal-log-" + Guid.NewGuid().ToString("N"))).FullName;

    /// <summary>
    /// Single asserts there is exactly one file of that kind in the folder.
    /// </summary>
    private static string[] Lines(string dir, string name) => File.ReadAllLines(Directory.GetFiles(dir, name + "_*.log").Single());

    [Fact]
    public void Logger_WritesEachKindOfLineToItsFile_WithItsLevel()
    {
        var dir = NewDir();
        CommonHelper.Logger.Initialize(dir, "logs");
        // "{0}" is kept literally since no arguments are given.
        CommonHelper.Logger.Log("started {0}", Sign.WARN);
        // Without debugLogger a DEBUG line is dropped.
        CommonHelper.Logger.Log("hidden", Sign.DEBUG);
        CommonHelper.Logger.Log("a text", SignSymbol.Text);
        // isConnServer routes the line to the Inner_Server file.
        CommonHelper.Logger.Log_Inner("inner", isConnServer: true);
        AppRuntime.Log.Error("from the helpers");
        // Shutting down flushes every file before the lines are read.
        CommonHelper.Logger.FinalShutdown();

        var root = Path.Combine(dir, "logs");
        // Tests of other classes running meanwhile may log too: only this test's lines are looked at.
        var log = Lines(root, "Log");
        Assert.DoesNotContain(log, l => l.EndsWith(" hidden"));
        Assert.Matches(@"^\[\d{4}-\d\d-\d\d [\d:.]+\] \[WARN\] started \{0\}$", Assert.Single(log, l => l.Contains("started")));
        Assert.Contains(Lines(root, "Text"), l => l.EndsWith("[INFO] a text"));
        Assert.Contains(Lines(root, "Inner_Server"), l => l.EndsWith("[INFO] inner"));
        Assert.Contains(Lines(root, "AppRuntime"), l => l.EndsWith("[ERROR] from the helpers"));
    }

    [Fact]
    public void Initialize_AutoWrapPutsTheTimeLast_DebugLetsDebugThrough_AndOldFilesGo()
    {
        var dir = NewDir();
        // Worked example with expireDays 2: old was last written 3 days ago and is deleted; young,
        // 1 day ago, is kept.
        var old = Path.Combine(dir, "Log_2000-01-01.log");
        File.WriteAllText(old, "old");
        File.SetLastWriteTime(old, DateTime.Now.AddDays(-3));
        var young = Path.Combine(dir, "Log_2000-01-02.log");
        File.WriteAllText(young, "young");
        File.SetLastWriteTime(young, DateTime.Now.AddDays(-1));

        var logging = new CALTAVIA.Logger.Logging();
        // An empty subfolder puts the files directly in dir; debugLogger lets the DEBUG line
        // through.
        logging.Initialize(dir, "", autoWrap: true, expireDays: 2, debugLogger: true);
        logging.Log("detail", Sign.DEBUG);
        logging.FinalShutdown();

        Assert.False(File.Exists(old));
        Assert.True(File.Exists(young));
        // With autoWrap the message comes first, then the time and [DEBUG]; young is excluded to
        // find the file written now.
        Assert.Matches(@"^detail \[\d{4}-\d\d-\d\d [\d:.]+\] \[DEBUG\]$", File.ReadAllLines(Directory.GetFiles(dir, "Log_*.log").Single(f => f != young)).Single(l => l.StartsWith("detail")));
    }

    [Fact]
    public void TempFixedNlogLogger_WritesItsLevels_AndTheException_OnlyToItsFile()
    {
        var dir = NewDir();
        // CommonHelper.Logger is set up first; the temporary logger then writes to
        // dir/logs/Temp_*.log.
        CommonHelper.Logger.Initialize(dir);
        TempFixedNlogLogger.Initialize(dir);
        TempFixedNlogLogger.LogDebug("not without debug");
        TempFixedNlogLogger.LogInfo("info");
        // The exception is written on the line after the message, type and message first.
        TempFixedNlogLogger.LogError("failed", new InvalidOperationException("boom"));
        TempFixedNlogLogger.FinalShutdown();
        // After FinalShutdown nothing more reaches the file.
        TempFixedNlogLogger.LogFatal("after shutdown");
        CommonHelper.Logger.FinalShutdown();

        var root = Path.Combine(dir, "logs");
        var text = File.ReadAllText(Directory.GetFiles(root, "Temp_*.log").Single());
        Assert.DoesNotContain("not without debug", text);
        Assert.Contains("[INFO] info", text);
        Assert.Contains("[ERROR] failed" + Environment.NewLine + "System.InvalidOperationException: boom", text);
        Assert.DoesNotContain("after shutdown", text);
        // The file is named Temp, not after the class.
        Assert.Empty(Directory.GetFiles(root, "TempFixedNlogLogger_*.log"));
    }
}
