/*
 * Provides static helpers over one shared NLog.Logger: Initialize takes the config folder,
 * sub-root, wrap and debug options, and the six Log methods each match an NLog level from Trace to
 * Fatal.
 */
using System;
using System.Runtime.CompilerServices;
using NLog;
using NLog.Targets;

namespace CALTAVIA.Logger
{
    /// <summary>
    /// Used on temp.
    /// </summary>
    public class TempFixedNlogLogger
    {
        /// <summary>
        /// There is one logger for the whole process, and it is null until it is assigned.
        /// </summary>
        private static NLog.Logger _logger = null;

        /// <summary>
        /// Paint logger.
        /// </summary>
        /// <param name="_subRoot">The sub-root folder in bin.</param>
        /// <param name="autoWrap">False: Format = [Do-time] + content. True: Format = content + [Do-time].</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize(string? _confDir = null, string? _subRoot = null, bool autoWrap = false, bool _debugLogger = false)
        {
            paint_logger(_confDir, _subRoot, autoWrap, _debugLogger);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FinalShutdown()
        {
            LogManager.Flush();
            var config = LogManager.Configuration;
            var target = config?.FindTargetByName(nameof(TempFixedNlogLogger));
            if (target != null)
            {
                config.RemoveTarget(target.Name);
                LogManager.ReconfigExistingLoggers();
                target.Dispose();
            }
            _logger = null;
        }

        /// <summary>
        /// Takes the same parameters, with the same defaults, as Initialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void paint_logger(string? _confDir = null, string? _subRoot = null, bool autoWrap = false, bool _debugLogger = false)
        {
            var root = Path.Combine(_confDir ?? AppDomain.CurrentDomain.BaseDirectory, _subRoot ?? "logs");
            const string exception = "${onexception:${newline}${exception:format=tostring}}";
            var target = new FileTarget(nameof(TempFixedNlogLogger))
            {
                FileName = Path.Combine(root, "Temp_${shortdate}.log"),
                Layout = (autoWrap ? "${message} [${longdate}] [${level:uppercase=true}]" : "[${longdate}] [${level:uppercase=true}] ${message}") + exception,
                Encoding = System.Text.Encoding.UTF8,
            };
            var config = LogManager.Configuration ?? new NLog.Config.LoggingConfiguration();
            config.RemoveTarget(target.Name);
            config.AddTarget(target);
            // First and final, so that the program's own rules (Logging) do not write these lines again.
            config.LoggingRules.Insert(0, new NLog.Config.LoggingRule(nameof(TempFixedNlogLogger), _debugLogger ? LogLevel.Trace : LogLevel.Info, target) { Final = true });
            LogManager.Configuration = config;
            LogManager.ReconfigExistingLoggers();
            _logger = LogManager.GetLogger(nameof(TempFixedNlogLogger));
        }


        /// <summary>
        /// Each of these level methods takes an optional exception that defaults to null. A call
        /// that gives only a message therefore carries no exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogTrace(string msg, Exception? ex = null)
        {
            _logger?.Trace(ex, msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogDebug(string msg, Exception? ex = null)
        {
            _logger?.Debug(ex, msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogInfo(string msg, Exception? ex = null)
        {
            _logger?.Info(ex, msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogWarn(string msg, Exception? ex = null)
        {
            _logger?.Warn(ex, msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogError(string msg, Exception? ex = null)
        {
            _logger?.Error(ex, msg);
        }

        /// <summary>
        /// Fatal is the highest of the six levels that these methods cover.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogFatal(string msg, Exception? ex = null)
        {
            _logger?.Fatal(ex, msg);
        }
    }
}
