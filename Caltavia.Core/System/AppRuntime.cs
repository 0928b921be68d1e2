/*
 * The process-wide log of the System helpers: an NLog logger, so its lines go wherever the
 * program's NLog configuration (CALTAVIA.Logger.Logging) sends them.
 */
namespace System;

public static class AppRuntime
{
    public static NLog.Logger Log { get; } = NLog.LogManager.GetLogger(nameof(AppRuntime));
}
