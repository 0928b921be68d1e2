/*
 * Parses a JSON date string passed by ref, so the method may replace the caller's variable (it
 * leaves it as given). The numeric encoding is the JSON "/Date(ms[+zone])/" form or the bare
 * number: milliseconds since 1970-01-01 UTC, read back as local time.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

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
            // 数字编码: "/Date(ms[+zone])/" 或纯数字; 时区仅说明写入方所在时区，毫秒数本身为 UTC
            Match num = Regex.Match(srcStr.Trim(), @"^(?:/Date\()?(-?\d+)(?:[+-]\d{4})?(?:\)/)?$");
            if (num.Success)
                return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(long.Parse(num.Groups[1].Value, CultureInfo.InvariantCulture)).ToLocalTime();
            return DateTime.Parse(srcStr, CultureInfo.InvariantCulture);
        }
    }
}
