/*
 * Date format strings shared by the JSON converters.
 */
namespace System
{
    public static class DateTimeFormat
    {
        /// <summary>
        /// 年-月-日 时:分:秒
        /// </summary>
        public const string DateTime_Str6 = "yyyy-MM-dd HH:mm:ss";
    }
}
