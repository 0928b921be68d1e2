/*
 * Provides an instance logger behind ILogging, with Initialize and FinalShutdown calls and Log
 * overloads that take a Sign or a SignSymbol. It is built on NLog, and by default expired logs are
 * kept for 20 days.
 */
using NLog;
using NLog.Common;
using NLog.Targets;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Security.Claims;

namespace CALTAVIA.Logger
{
    /// <summary>
    /// General logger.
    /// </summary>
    public class Logging : ILogging
    {
        /// <param name="debugLogger">Debug Is useful when you try to find-out the program error, so keep it be false when you Releases.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(string? confDir = null, string? subRoot = null, bool autoWrap = false, int expireDays = 20, bool debugLogger = false)
        {
            var root = Path.Combine(confDir ?? AppDomain.CurrentDomain.BaseDirectory, subRoot ?? "logs");
            if (debugLogger)
            {
                // NLog's own faults go beside the logs.
                InternalLogger.LogFile = Path.Combine(root, "nlog-internal.log");
                InternalLogger.LogLevel = LogLevel.Warn;
            }
            // One file per logger name and day: Log_2024-01-31.log, Text_..., Inner_..., AppRuntime_...
            var target = new FileTarget(TargetName)
            {
                FileName = Path.Combine(root, "${logger}_${shortdate}.log"),
                Layout = autoWrap ? "${message} [${longdate}] [${level:uppercase=true}]" : "[${longdate}] [${level:uppercase=true}] ${message}",
                Encoding = System.Text.Encoding.UTF8,
                // NLog removes the files of this name pattern last written more than expireDays ago when it opens a new one.
                MaxArchiveDays = Math.Max(expireDays, 0),
            };
            var config = LogManager.Configuration ?? new NLog.Config.LoggingConfiguration();
            config.RemoveTarget(TargetName);
            config.AddRule(debugLogger ? LogLevel.Trace : LogLevel.Info, LogLevel.Fatal, target);
            LogManager.Configuration = config;
            LogManager.ReconfigExistingLoggers();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FinalShutdown()
        {
            LogManager.Flush();
            LogManager.Shutdown();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string msg, Sign sign = Sign.INFO, bool isConnServer = false)
        {
            // Sign's members follow NLog's level ordinals, TRACE = 0 to FATAL = 5.
            GetLogger("Log", isConnServer).Log(LogLevel.FromOrdinal((int)sign), msg);
        }

        /// <summary>
        /// The compiler picks this overload or the one above from the type of the sign argument,
        /// either SignSymbol or Sign.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string msg, SignSymbol sign = SignSymbol.Text, bool isConnServer = false)
        {
            GetLogger(sign.ToString(), isConnServer).Info(msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log_Inner(string msg, bool isConnServer = false)
        {
            GetLogger("Inner", isConnServer).Info(msg);
        }

        private const string TargetName = nameof(Logging);

        /// <summary>
        /// The logger, and so the file, of a kind of line; lines about a server connection go to its "_Server" file.
        /// </summary>
        private static NLog.Logger GetLogger(string name, bool isConnServer) => LogManager.GetLogger(isConnServer ? name + "_Server" : name);
    }
}
