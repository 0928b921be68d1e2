/*
 * The JSON registry of connected clients (a file named by the setting ClientsJsonFile): a list of
 * host and account pairs. Json_RemoveClientsForExit takes a client out of it when it has to quit.
 */
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace CALTAVIA.Common.Core
{
    public static class JsonFileHelper
    {
        public class ClientEntry
        {
            public string Host { get; set; } = "";
            public int Account { get; set; }
        }

        static readonly object _fileLock = new object();

        /// <summary>
        /// 从登记文件中移除该服务器与帐号的客户端；文件不存在时不做任何事
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Json_RemoveClientsForExit(string host, int account)
        {
            var path = AppSettingUtil.GetValue(AppSettingDefin.AppSetKey_ClientsJsonFile);
            if (string.IsNullOrEmpty(path))
                return;
            lock (_fileLock)
            {
                if (!File.Exists(path))
                    return;
                var list = JsonSerializer.Deserialize<List<ClientEntry>>(File.ReadAllText(path)) ?? new List<ClientEntry>();
                if (list.RemoveAll(c => c.Host == host && c.Account == account) > 0)
                    File.WriteAllText(path, JsonSerializer.Serialize(list));
            }
        }
    }
}
