/*
 * Local calendar helpers of the trading library.
 */
using System.Runtime.CompilerServices;

namespace CALTAVIA.Common
{
    public static class Tools
    {
        /// <summary>
        /// 本机今天休市（周六、周日）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LocalTodayIsCloseMarket()
        {
            var day = DateTime.Now.DayOfWeek;
            return day == DayOfWeek.Saturday || day == DayOfWeek.Sunday;
        }
    }
}
