/*
 * Keeps one static, shared logging state for the whole process, with a separate LogFileEntry for
 * each severity level. The static constructor creates those entries once, and GetEntry finds the
 * entry for a level by that level's numeric value. Settings such as the root path, the split sign
 * and the expiry and cleaner intervals are static fields shared by every caller. FileDivType picks
 * whether log files are split by day, hour or minute, and KindSign picks the level a line is
 * written under.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;


namespace System;

public partial class TempLogger_
{
    /// <summary>
    /// Filepath root nameHead.
    /// </summary>
    private static string root_th = null;

    /// <summary>
    /// Whether the root_th its current, All logger used to check in the memory.
    /// </summary>
    private static bool root_th_ok = false;

    /// <summary>
    /// The split-floder sign, Use ToString of your FileDivType enum.
    /// </summary>
    private static string div_sign = null;

    /// <summary>
    /// The clean Expire time-span minutes.
    /// </summary>
    private static int expireMinutes;

    /// <summary>
    /// The Isruning cleaner task time-span milliseconds.
    /// </summary>
    private static int cleanIntervalMS;

    /// <summary>
    /// The id of this process.
    /// </summary>
    public static string CurrentProcessId = null;

    /// <summary>
    /// Initialize all logger access.
    /// </summary>
    /// <param name="_subRoot">Sub use this folder.</param>
    /// <param name="_fileDivType">File split by the field.</param>
    /// <param name="_expireMinutes">The expire minutes to clean, -1 no impl.</param>
    /// <param name="_cleanIntervalMS">The cleaner's interval minutes, -1 no impl.</param>
    /// <param name="_debugLogger">Enable DEBUG logger otherwise only import the used logger.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Initialize(string _subRoot = null, FileDivType _fileDivType = FileDivType.Day, int _expireMinutes = -1, int _cleanIntervalMS = 600000, bool _debugLogger = false)
    {
        // A rooted _subRoot is taken as it is (Path.Combine drops the base).
        root_th = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _subRoot ?? "logs");
        div_sign = _fileDivType.ToString();
        expireMinutes = _expireMinutes;
        cleanIntervalMS = _cleanIntervalMS;
        debug_on = _debugLogger;
        CurrentProcessId = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
        Directory.CreateDirectory(root_th);
        m_cpath = false;
        m_runrunning = 1;
        root_th_ok = true;
        RunCleaner();
    }

    /// <summary>
    /// Whether Trace and Debug lines are written.
    /// </summary>
    private static bool debug_on;

    /// <summary>
    /// Final to shutdown logger access.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void FinalShutdown()
    {
        root_th_ok = false;
        m_runrunning = 0;
        // Queued writers are served first in order, so taking each level's semaphore waits for them.
        foreach (var m in levelEntries)
        {
            m.FileLocker.WaitAsync().Wait();
            m.FileLocker.Release();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string MakeFilePath(string _signStr)
    {
        // One folder per division: yyyyMMdd, yyyyMMddHH or yyyyMMddHHmm.
        var div = DateTime.Now.ToString(div_sign == nameof(FileDivType.Minute) ? "yyyyMMddHHmm" : div_sign == nameof(FileDivType.Hour) ? "yyyyMMddHH" : "yyyyMMdd");
        var path = Path.Combine(root_th, div);
        if (!m_cpath || div != s_divpath)
        {
            Directory.CreateDirectory(path);
            s_cpath = path;
            s_divpath = div;
            m_cpath = true;
        }
        return Path.Combine(path, _signStr + ".log");
    }

    /// <summary>
    /// File division.
    /// </summary>
    public enum FileDivType
    {
        /// <summary>
        /// Day, Hour and Minute get the implicit values 0, 1 and 2.
        /// </summary>
        Day,
        Hour,
        Minute
    }

    /// <summary>
    /// The level log kind.
    /// </summary>
    public enum KindSign
    {
        /// <summary>
        /// The members are numbered 0 to 5 in this order, and Extra_U_P is 6. GetEntry uses these
        /// numbers as array indexes, so reordering members, giving one an explicit value or leaving
        /// a gap moves levels onto the wrong entries.
        /// </summary>
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        /// <summary>
        /// Unkown level by User-Programme.
        /// </summary>
        Extra_U_P
    }
    
    private static string s_cpath { get; set; } = null;
    private static bool m_cpath { get; set; } = false;
    private static string s_divpath { get; set; } = null;
    private static int m_runrunning { get; set; } = 0;
    private static int m_cleanrunning { get; set; } = 0;
    /// <summary>
    /// Holds one entry per KindSign value, indexed by the level's number. Only
    /// the static constructor assigns it.
    /// </summary>
    private static LogFileEntry[] levelEntries { get; set; }

    /// <summary>
    /// Runs once, before any static member of the class is first used. The array is therefore
    /// filled before any lookup can happen.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static TempLogger_()
    {
        List<LogFileEntry> lis = new List<LogFileEntry>();
        // Enum.GetValues returns the values sorted by their underlying number, so the position in
        // the list matches each level's number. The loop variable itself is not used; only the
        // count of values matters.
        foreach (var item in Enum.GetValues<KindSign>())
        {
            lis.Add(new LogFileEntry());
        }
        // With seven KindSign members this gives entries at indexes 0 to 6.
        levelEntries = lis.ToArray();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static LogFileEntry GetEntry(KindSign kind)
    {
        // For example, KindSign.Error has the value 4 and maps to levelEntries[4]. A cast value outside 0
        // to 6 throws IndexOutOfRangeException.
        return levelEntries[(int)kind];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string MakeShowFormat(string p)
    {
        return $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] [{CurrentProcessId}] {p}";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void WriteFileFrameDo(LogFileEntry m, string filePath, string content)
    {
        WriteLogInFile(m.FileLocker, filePath, content);
    }

    /// <summary>
    /// Log by kind.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogInner(KindSign sign, string content)
    {
        if (!root_th_ok || (!debug_on && sign < KindSign.Info))
            return;
        // Errors and fatals are on disk when the call returns; the other levels are queued.
        if (sign == KindSign.Error || sign == KindSign.Fatal)
            WriteLogInFile(sign, content);
        else
            AppendSignLog(sign, content);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void WriteLogInFile(SemaphoreSlim fileLockerSlim, string filePath, string content)
    {
        fileLockerSlim.Wait();
        try
        {
            File.AppendAllText(filePath, content + Environment.NewLine, System.Text.Encoding.UTF8);
        }
        finally
        {
            fileLockerSlim.Release();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void WriteLogInFile(KindSign sign, string content)
    {
        WriteFileFrameDo(GetEntry(sign), MakeFilePath(sign.ToString()), MakeShowFormat(content));
    }

    /// <summary>
    /// Check file and write in File-storage.
    /// <br/>
    /// Filepath first, Content secend.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static async Task WriteLogInFileAsync(SemaphoreSlim fileLockerSlim, string filePath, string content)
    {
        await fileLockerSlim.WaitAsync().ConfigureAwait(false);
        try
        {
            using var writer = new StreamWriter(filePath, true, System.Text.Encoding.UTF8);
            await writer.WriteLineAsync(content).ConfigureAwait(false);
        }
        finally
        {
            fileLockerSlim.Release();
        }
    }

    /// <summary>
    /// Check format content and write in File-storage.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static async Task WriteLogInFileAsync(KindSign sign, string content)
    {
        await WriteLogInFileAsync(GetEntry(sign).FileLocker, MakeFilePath(sign.ToString()), MakeShowFormat(content)).ConfigureAwait(false);
    }

    /// <summary>
    /// Run Cleaner.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RunCleaner()
    {
        if (expireMinutes <= 0 || cleanIntervalMS <= 0)
            return;
        lock (levelEntries)
        {
            // One cleaner at a time.
            if (m_cleanrunning == 1)
                return;
            m_cleanrunning = 1;
        }
        Task.Run(async () =>
        {
            try
            {
                while (m_runrunning == 1)
                {
                    Cleaner();
                    await Task.Delay(cleanIntervalMS).ConfigureAwait(false);
                }
            }
            finally
            {
                m_cleanrunning = 0;
            }
        });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void Cleaner()
    {
        var deadline = DateTime.Now.AddMinutes(-expireMinutes);
        try
        {
            foreach (var file in Directory.GetFiles(root_th, "*.log", SearchOption.AllDirectories))
            {
                if (File.GetLastWriteTime(file) < deadline)
                    File.Delete(file);
            }
            foreach (var dir in Directory.GetDirectories(root_th))
            {
                // An emptied folder goes, except the current division's.
                if (dir != s_cpath && Directory.GetFileSystemEntries(dir).Length == 0)
                    Directory.Delete(dir);
            }
        }
        catch (IOException) { }
        catch (UnauthorizedAccessException) { }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AppendSignLog(KindSign kind, string content)
    {
        ProduceMsgTeskFileFrame(GetEntry(kind), content);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ProduceMsgTeskFileFrame(LogFileEntry m, string content)
    {
        // The entry's index in levelEntries is its level (see GetEntry). The writer takes its place in the
        // semaphore's queue before this returns, so lines keep their order.
        _ = WriteLogInFileAsync((KindSign)Array.IndexOf(levelEntries, m), content);
    }
}
