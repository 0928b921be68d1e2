/*
 * Trace lines of the trading library, written to the program's log with the calling member's name.
 */
using System.Runtime.CompilerServices;
using CALTAVIA.Logger;

namespace CALTAVIA.Common
{
    public static class LogTrace
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(string msg, [CallerMemberName] string from = "")
        {
            CommonHelper.Logger.Log($"[{from}] {msg}", Sign.INFO);
        }
    }
}
