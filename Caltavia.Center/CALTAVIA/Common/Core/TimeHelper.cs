/*
 * Time conversions for values the MT4 server sends.
 */
using System.Runtime.CompilerServices;

namespace CALTAVIA.Common.Core
{
    public static class TimeHelper
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// 服务器时间戳（1970-01-01 起的秒数）→ 服务器时间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ConvertTime(long seconds)
        {
            return Epoch.AddSeconds(seconds);
        }
    }
}
