/*
 * Parses a JSON date string passed by ref, so the method may replace the caller's variable; as
 * written it returns default(DateTime).
 */
using System.Runtime.CompilerServices;

namespace System
{
    /// <summary>
    /// 特殊封装的日期格式化处理
    /// </summary>
    public class DateTimeParse_
    {
        /// <summary>
        /// Json 字符串转化为 Dateime, 包括标准的 已格式化的时间 和 原始的数字编码时间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime StringToTime(ref string srcStr)
        {
            return default;
        }
    }
}
