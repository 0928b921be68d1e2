/*
 * Connection operations on an MT4 client: a login tried on one server, logout, the connected
 * test, the server time refreshed, and a new server client taken into the client cache.
 */
using System.Runtime.CompilerServices;
using CALTAVIA.Buffer.Cache;
using CALTAVIA.Center;
using CALTAVIA.Entity;
using ServerAPIExtend;

namespace CALTAVIA.Common
{
    /// <summary>
    /// Connects, disconnects, checks and caches MT4 quote clients while turning failures into
    /// results instead of exceptions. LoginValidate returns the (isOK, data) pair that
    /// TryAtLeastOne_Easy expects: the connected client on success, the exception on failure.
    /// Disconnect logs errors rather than throwing them. UpdateServerTime fails when no server time
    /// arrives. CacheServerClient stores the chosen client in SdkCacheUtil under account 0.
    /// </summary>
    public static class QcOpHelper
    {
        /// <summary>
        /// 在一台服务器上登录：成功为 (true, 已连接的客户端)，失败为 (false, 异常)，qc 为 null
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static (bool isOK, object data) LoginValidate(out QuoteClientReal? qc, int loopIndex, string? serverName, string host, int port, int account, string password)
        {
            qc = new QuoteClientReal { User = account, Password = password, Connection = { Host = host, Port = port }, __AccountUser = account };
            try
            {
                qc.Connect();
                CommonHelper.Logger.Log($"login {account} on [{loopIndex}] {serverName} {host}:{port} ok", CALTAVIA.Logger.Sign.INFO);
                return (true, qc);
            }
            catch (Exception ex)
            {
                CommonHelper.Logger.Log($"login {account} on [{loopIndex}] {serverName} {host}:{port} failed: {ex.Message}", CALTAVIA.Logger.Sign.WARN);
                // The half-built client is disconnected before qc is set to null, because after
                // that the caller has no reference left to release it; Disconnect's own catch
                // keeps a failing disconnect from replacing the login exception.
                Disconnect(qc);
                qc = null;
                return (false, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Disconnect(QuoteClientReal? qc)
        {
            try
            {
                // A null client makes this a no-op.
                qc?.Disconnect();
            }
            catch (Exception ex)
            {
                CommonHelper.Logger.Log($"disconnect {qc?.User}: {ex.Message}", CALTAVIA.Logger.Sign.WARN);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckConnected(QuoteClientReal? qc)
        {
            return qc != null && qc.IsConnected;
        }

        /// <summary>
        /// 向服务器重取数据，返回服务器地址与其最新时间；取不到时间为失败
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result<(string IP, DateTime newDate)> UpdateServerTime(QuoteClientReal qc, string serverName)
        {
            var result = new Result<(string IP, DateTime newDate)>();
            try
            {
                qc.ReSendData();
                // A ServerTime still at default(DateTime) means no time came back from the server,
                // so the call fails with Not_Data even though ReSendData did not throw.
                if (qc.ServerTime == default)
                {
                    result.SetErr($"{serverName}: 没有服务器时间", ResultCode.Not_Data);
                    return result;
                }
                result.data = (qc.IP.ToString(), qc.ServerTime);
                result.isSuccess = true;
            }
            catch (Exception ex)
            {
                result.SetErr($"{serverName}: 更新服务器时间失败", ResultCode.ServerError, ex);
            }
            return result;
        }

        /// <summary>
        /// 服务器的客户端记入缓存（帐号 0 为服务器连接）：已有在线的旧客户端时留用旧的
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result<object> CacheServerClient(string serverId, QuoteClientReal qc, ServerDetail serverDetail, QuoteClientReal? qc_old, bool hasSelected)
        {
            // The old client wins only when hasSelected is true and qc_old exists. For example, if
            // hasSelected is true and qc_old is not null, qc_old is cached and returned, and the
            // new qc is neither cached nor disconnected here.
            var use = hasSelected && qc_old != null ? qc_old : qc;
            SdkCacheUtil.AddOrSet(serverId, 0, use);
            return new Result<object>($"{serverDetail.ServerName} {serverDetail.ServerHost}:{serverDetail.ServerPort}", ResultCode.C_SUCCESS, use);
        }
    }
}
