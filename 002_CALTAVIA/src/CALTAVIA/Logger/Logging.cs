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
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FinalShutdown()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string msg, Sign sign = Sign.INFO, bool isConnServer = false)
        {
        }

        /// <summary>
        /// The compiler picks this overload or the one above from the type of the sign argument,
        /// either SignSymbol or Sign.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string msg, SignSymbol sign = SignSymbol.Text, bool isConnServer = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log_Inner(string msg, bool isConnServer = false)
        {
        }
    }
}
