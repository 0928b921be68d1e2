/*
 * Server name handling: the name a broker's numbered servers share.
 */
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace CALTAVIA.Common.Core
{
    public static class ReadyOpt
    {
        /// <summary>
        /// 服务器的共同名称：去掉末尾的编号与空白，如 "Broker-Live 2"、"Broker-Live02" 为 "Broker-Live"；空名为 ""
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Serv_extract_serv_mean(string? serverName)
        {
            return Regex.Replace(serverName ?? "", @"[\s\d]+$", "").Trim();
        }
    }
}
