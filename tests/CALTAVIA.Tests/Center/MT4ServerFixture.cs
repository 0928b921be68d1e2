using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace CALTAVIA.Tests.Center;

/// <summary>
/// The stand-in MT4 trade server (stubs/MT4Server, built before the tests) started under mono on a
/// free loopback port with its own accounts file; use it as an IClassFixture. Send types a console
/// command (open / close / list); WaitForLine waits for a line the server prints.
/// </summary>
public sealed class MT4ServerFixture : IDisposable
{
    public const string Host = "127.0.0.1";
    /// <summary>Accounts written to the server's file: login, password, balance.</summary>
    public static readonly (int login, string password, double balance)[] Accounts =
    {
        (1001, "signal1001", 10000), (1002, "signal1002", 25000), (2001, "follow2001", 10000), (2002, "follow2002", 5000),
    };

    readonly Process _process;
    readonly List<string> _lines = new List<string>();
    readonly string _accountsFile = Path.Combine(Path.GetTempPath(), $"mt4accounts_{Guid.NewGuid():N}.txt");

    public int Port { get; }

    public MT4ServerFixture()
    {
        File.WriteAllLines(_accountsFile, Accounts.Select(a => $"{a.login}\t{a.password}\t{a.balance}"));
        _process = new Process
        {
            StartInfo = new ProcessStartInfo("mono", $"\"{ServerExe()}\" 0 \"{_accountsFile}\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            },
        };
        _process.OutputDataReceived += (_, e) => { if (e.Data != null) lock (_lines) { _lines.Add(e.Data); Monitor.PulseAll(_lines); } };
        _process.Start();
        _process.BeginOutputReadLine();
        var ready = WaitForLine(l => l.StartsWith("listening on "), 30000);
        Port = int.Parse(Regex.Match(ready, @":(\d+)$").Groups[1].Value);
    }

    /// <summary>Types one console command, e.g. "open 1001 EURUSD buy 0.1".</summary>
    public void Send(string command)
    {
        _process.StandardInput.WriteLine(command);
        _process.StandardInput.Flush();
    }

    /// <summary>The first printed line (from the start) that matches; throws after timeoutMs.</summary>
    public string WaitForLine(Func<string, bool> match, int timeoutMs = 10000)
    {
        var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        lock (_lines)
        {
            while (true)
            {
                var line = _lines.FirstOrDefault(match);
                if (line != null)
                    return line;
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || _process.HasExited)
                    throw new TimeoutException("MT4Server printed no such line; output:\n" + string.Join("\n", _lines));
                Monitor.Wait(_lines, left);
            }
        }
    }

    static string ServerExe()
    {
        var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "stubs", "MT4Server")))
            dir = dir.Parent;
        if (dir == null)
            throw new DirectoryNotFoundException("stubs/MT4Server not found above " + AppDomain.CurrentDomain.BaseDirectory);
        var config = AppDomain.CurrentDomain.BaseDirectory.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";
        return Path.Combine(dir.FullName, "stubs", "MT4Server", "bin", config, "net48", "MT4Server.exe");
    }

    public void Dispose()
    {
        try
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit(5000);
        }
        catch (InvalidOperationException)
        {
        }
        _process.Dispose();
        File.Delete(_accountsFile);
    }
}
