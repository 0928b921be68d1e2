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

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FinalShutdown()
        {
        }

        /// <summary>
        /// Takes the same parameters, with the same defaults, as Initialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void paint_logger(string? _confDir = null, string? _subRoot = null, bool autoWrap = false, bool _debugLogger = false)
        {

        }


        /// <summary>
        /// Each of these level methods takes an optional exception that defaults to null. A call
        /// that gives only a message therefore carries no exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogTrace(string msg, Exception? ex = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogDebug(string msg, Exception? ex = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogInfo(string msg, Exception? ex = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogWarn(string msg, Exception? ex = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogError(string msg, Exception? ex = null)
        {
        }

        /// <summary>
        /// Fatal is the highest of the six levels that these methods cover.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogFatal(string msg, Exception? ex = null)
        {
        }
    }
}
