/*
 * Keeps one static, shared logging state for the whole process, with a separate LogFileEntry for
 * each severity level. The static constructor creates those entries once, and GetKsv finds the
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
    /// The clean Expire time-span ticks.
    /// </summary>
    private static int expTk;

    /// <summary>
    /// The Isruning cleaner task time-span ticks.
    /// </summary>
    private static int cleanTk;

    /// <summary>
    /// The thread-id of this processor.
    /// </summary>
    public static string CurrentThreadId = null;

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
    }

    /// <summary>
    /// Final to shutdown logger access.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void FinalShutdown()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string MakeFilePath(string _signStr)
    {
        return default;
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
        /// The members are numbered 0 to 5 in this order, and Extra_U_P is 6. GetKsv uses these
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
    /// Holds one entry per KindSign value, indexed by the level's number. In the shown code only
    /// the static constructor assigns it.
    /// </summary>
    private static LogFileEntry[] isyst { get; set; }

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
        isyst = lis.ToArray();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static LogFileEntry GetKsv(KindSign kind)
    {
        // For example, KindSign.Error has the value 4 and maps to isyst[4]. A cast value outside 0
        // to 6 throws IndexOutOfRangeException.
        return isyst[(int)kind];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string MakeShowFormat(string p)
    {
        return default;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void WriteFileFrameDo(LogFileEntry m, string filePath, string content)
    {
    }

    /// <summary>
    /// Log by kind.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogInner(KindSign sign, string content)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void WriteLogInFile(SemaphoreSlim fileLockerSlim, string filePath, string content)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void WriteLogInFile(KindSign sign, string content)
    {
    }

    /// <summary>
    /// Check file and write in File-storage.
    /// <br/>
    /// Filepath first, Content secend.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static async Task WriteLogInFileAsync(SemaphoreSlim fileLockerSlim, string filePath, string content)
    {
    }

    /// <summary>
    /// Check format content and write in File-storage.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static async Task WriteLogInFileAsync(KindSign sign, string content)
    {
    }

    /// <summary>
    /// Run Cleaner.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RunCleaner()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void Cleaner()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AppendSignLog(KindSign kind, string content)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ProduceMsgTeskFileFrame(LogFileEntry m, string content)
    {
    }
}
