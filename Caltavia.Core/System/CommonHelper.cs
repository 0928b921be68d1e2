/*
 * Holds process-wide static state: one logging instance created when the type initializes and
 * returned by Logger, plus two public cache stores shared by every caller.
 */
#region Using Directives
namespace System;
using CALTAVIA.Buffer;
using CALTAVIA.Entity;
using CALTAVIA.Logger;
using System.Reflection;
using System.Runtime.CompilerServices;
#endregion

public class CommonHelper
{
    #region Public And Internal And Protected And Private Variables

    /// <summary>
    /// Readonly, so Logger always returns this same instance. The program's start sets it up once
    /// (Logger.Initialize) and closes it at exit (Logger.FinalShutdown).
    /// </summary>
    private static readonly ILogging logging = new Logging();
    #endregion

    #region Public And Internal And Protected And Private Methods

    /// <summary>
    /// One console line for a result: [Success|Error] Code(display name): remark => data as JSON.
    /// </summary>
    public static string CliParseResult<T>(Result<T> result)
    {
        var display = typeof(ResultCode).GetField(result.Code ?? string.Empty)?.GetCustomAttribute<CALTAVIA.Infrastructure.DisplayAttribute>()?.Name;
        var line = $"[{result.Success}] {result.Code}";
        if (!string.IsNullOrEmpty(display))
            line += $"({display})";
        if (!string.IsNullOrEmpty(result.Remark))
            line += $": {result.Remark}";
        if (result.Data != null)
            line += $" => {result.Data.SerializeRelaxed()}";
        return line;
    }
    #endregion

    #region ILog Notify Methods
    public static ILogging Logger
    {
        // Stops the JIT from inlining the getter, so it stays a separate call frame.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return logging;
        }
    }
    #endregion

    #region Callback operator

    /// <summary>
    /// These fields are public and not readonly, so any code can replace either store, and every
    /// reader then sees the replacement.
    /// </summary>
    public static LocalCacheRuntime cacheMemory = new();
    public static InnerCacheVessel cacheInstance = new();
    #endregion

}
