/*
 * Settings of the trading library, read from the program's config file (appSettings); a key the
 * file does not hold takes its default from AppSettingDefin.
 */
using System.Configuration;
using System.Runtime.CompilerServices;

namespace CALTAVIA.Common.Core
{
    /// <summary>
    /// appSettings 的键与默认值
    /// </summary>
    public static class AppSettingDefin
    {
        /// <summary>帐号密码加密的密钥（文本，可为全长密钥；默认值为原来的整数）</summary>
        public const string AppSetKey_XorKey = "XorKey";
        /// <summary>订单备注中帐号掩码的盐</summary>
        public const string AppSetKey_AccountSalt = "AccountSalt";
        /// <summary>取持仓订单的回溯时长（TimeSpan 文本）</summary>
        public const string AppSetKey_GetOrderLastDuration = "GetOrderLastDuration";
        /// <summary>不可下单的时段："Monday 23:55:00-Sunday 23:59:59;..."</summary>
        public const string AppSetKey_OrderMarketInvalidTimes = "OrderMarketInvalidTimes";
        /// <summary>已连接客户端的 JSON 登记文件</summary>
        public const string AppSetKey_ClientsJsonFile = "ClientsJsonFile";

        public static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
        {
            [AppSetKey_XorKey] = "20240521",
            [AppSetKey_AccountSalt] = "260817",
            [AppSetKey_GetOrderLastDuration] = "30.00:00:00",
            [AppSetKey_OrderMarketInvalidTimes] = "",
            [AppSetKey_ClientsJsonFile] = "clients.json",
        };
    }

    public static class AppSettingUtil
    {
        /// <summary>
        /// 配置文件中的值，没有时为默认值（再没有时为 null）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? GetValue(string key)
        {
            var value = ConfigurationManager.AppSettings[key];
            if (value != null)
                return value;
            return AppSettingDefin.Defaults.TryGetValue(key, out var def) ? def : null;
        }
    }
}
