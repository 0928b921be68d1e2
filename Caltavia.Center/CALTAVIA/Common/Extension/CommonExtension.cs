/*
 * Extensions the account manager uses for its log texts: JSON of any value, a text that has a
 * value, an enum's name (with a trailing space, or nothing for null), and the account status a
 * start or pause request leads to.
 */
using System.Runtime.CompilerServices;
using System.Text.Json;
using static System.EnumData_.Free;
using EnumTable = System.EnumData_.Table;

namespace CALTAVIA.Common.Extension
{
    public static class CommonExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToJson(this object? src, bool camelCaseProperty = true)
        {
            var options = new JsonSerializerOptions { PropertyNamingPolicy = camelCaseProperty ? JsonNamingPolicy.CamelCase : null };
            return JsonSerializer.Serialize(src, src?.GetType() ?? typeof(object), options);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasValue(this string? src)
        {
            return !string.IsNullOrEmpty(src);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToName(this Enum src)
        {
            return src.ToString();
        }

        /// <summary>
        /// 名称加空格，null 时为空文本
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToName_opext<T>(this T? src) where T : struct, Enum
        {
            return src.HasValue ? src.Value.ToString() + " " : "";
        }

        /// <summary>
        /// 开启请求 → 启动中；暂停请求 → 已暂停；其余 → 初始状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EnumTable.T_L_TradeAccount.InnerStatus TransInnerStatus(this LoginExeType src)
        {
            switch (src)
            {
                case LoginExeType.Start:
                    return EnumTable.T_L_TradeAccount.InnerStatus.STARTING;
                case LoginExeType.PauseAccount:
                    return EnumTable.T_L_TradeAccount.InnerStatus.PAUSED;
                default:
                    return EnumTable.T_L_TradeAccount.InnerStatus.INITIAL;
            }
        }
    }
}
