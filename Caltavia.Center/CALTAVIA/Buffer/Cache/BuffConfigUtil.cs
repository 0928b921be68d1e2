/*
 * Trading settings read once from the program's config file, else AppSettingDefin's defaults
 * (AppSettingUtil): the salt of the account mask in order comments, how far back open orders are
 * fetched, and the windows in which no order may be placed (TimeInfo). Each can be replaced at
 * run time.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using CALTAVIA.Common.Core;

namespace CALTAVIA.Buffer.Cache
{
    public static class BuffConfigUtil
    {
        public static SdkConfig SdkConfig { get; set; } = SdkConfig.FromSettings();
    }

    public class SdkConfig
    {
        /// <summary>
        /// 帐号掩码的盐（数字文本）
        /// </summary>
        public string AccountSalt { get; set; }

        /// <summary>
        /// 取持仓订单的回溯时长
        /// </summary>
        public TimeSpan GetOrderLastDuration { get; set; }

        /// <summary>
        /// 不可下单的时段
        /// </summary>
        public List<TimeInfo> OrderMarketInvalidTimes { get; set; } = new List<TimeInfo>();

        /// <summary>
        /// 帐号掩码：(帐号 + 盐) 取末 length 位（最多 9 位）的数字
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AccountMask(int account, int length)
        {
            long radix = 1;
            for (int i = 0; i < Math.Min(Math.Max(length, 1), 9); i++)
                radix *= 10;
            long.TryParse(AccountSalt, out var salt);
            return (((account + salt) % radix + radix) % radix).ToString(CultureInfo.InvariantCulture);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SdkConfig FromSettings()
        {
            return new SdkConfig
            {
                AccountSalt = AppSettingUtil.GetValue(AppSettingDefin.AppSetKey_AccountSalt),
                GetOrderLastDuration = TimeSpan.Parse(AppSettingUtil.GetValue(AppSettingDefin.AppSetKey_GetOrderLastDuration), CultureInfo.InvariantCulture),
                OrderMarketInvalidTimes = TimeInfo.ParseList(AppSettingUtil.GetValue(AppSettingDefin.AppSetKey_OrderMarketInvalidTimes)),
            };
        }
    }

    /// <summary>
    /// 一个时段：起止的星期与时分秒，文本形式 "Monday 23:55:00-Sunday 23:59:59"
    /// </summary>
    public class TimeInfo
    {
        public DayOfWeek Start_DayOfWeek { get; set; }
        public int Start_Hour { get; set; }
        public int Start_Minute { get; set; }
        public int Start_Second { get; set; }
        public DayOfWeek End_DayOfWeek { get; set; }
        public int End_Hour { get; set; }
        public int End_Minute { get; set; }
        public int End_Second { get; set; }

        /// <summary>起点在参照周（0001-01-01 起）中的时间</summary>
        public DateTime? Start => DateTime.MinValue.AddDays((int)Start_DayOfWeek).Add(new TimeSpan(Start_Hour, Start_Minute, Start_Second));
        /// <summary>终点在参照周（0001-01-01 起）中的时间</summary>
        public DateTime? End => DateTime.MinValue.AddDays((int)End_DayOfWeek).Add(new TimeSpan(End_Hour, End_Minute, End_Second));

        /// <summary>
        /// "星期 时:分:秒-星期 时:分:秒" 以 ; 分隔
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TimeInfo> ParseList(string? text)
        {
            var list = new List<TimeInfo>();
            foreach (var item in (text ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var ends = item.Split('-');
                var s = ends[0].Trim().Split(' ');
                var e = ends[1].Trim().Split(' ');
                var st = TimeSpan.Parse(s[1], CultureInfo.InvariantCulture);
                var et = TimeSpan.Parse(e[1], CultureInfo.InvariantCulture);
                list.Add(new TimeInfo
                {
                    Start_DayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), s[0], true),
                    Start_Hour = st.Hours, Start_Minute = st.Minutes, Start_Second = st.Seconds,
                    End_DayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), e[0], true),
                    End_Hour = et.Hours, End_Minute = et.Minutes, End_Second = et.Seconds,
                });
            }
            return list;
        }
    }
}
