/*
 * In-memory cache of connected MT4 clients, one per server id and account (account 0 is the
 * server's own connection).
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using CALTAVIA.Center;
using ServerAPIExtend;

namespace CALTAVIA.Buffer.Cache
{
    /// <summary>
    /// Keys pair a server id with an account, so one account number can hold a separate client
    /// under each server id.
    /// </summary>
    public static class SdkCacheUtil
    {
        static readonly ConcurrentDictionary<(string serverId, int account), QuoteClientReal> _clients = new ConcurrentDictionary<(string serverId, int account), QuoteClientReal>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryGet(string serverId, int account, out QuoteClientReal? qc)
        {
            return _clients.TryGetValue((serverId, account), out qc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddOrSet(string serverId, int account, QuoteClientReal qc)
        {
            // Setting a pair that is already stored replaces its client, and the replaced client
            // is not disconnected here.
            _clients[(serverId, account)] = qc;
        }

        /// <summary>
        /// 移除连到该主机（地址或主机名）的该帐号的客户端，返回移除的客户端
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<QuoteClientReal> RemoveAll(string host, int account)
        {
            var removed = new List<QuoteClientReal>();
            // The loop runs over a snapshot so entries can be removed during it. A client counts
            // as removed only when TryRemove succeeds, so one that a concurrent caller already
            // removed is not returned twice.
            foreach (var item in _clients.ToArray())
            {
                var qc = item.Value;
                // The host matches either the connection's host text or the text of the client's
                // IP address.
                if (qc.sAccount == account && (qc.Connection.Host == host || qc.IP.ToString() == host) && _clients.TryRemove(item.Key, out _))
                    removed.Add(qc);
            }
            return removed;
        }
    }
}
