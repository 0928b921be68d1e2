/*
 * The calls the program's forms make: linking a platform by its serial number, a trader
 * record, an MT4 server added as a platform, the server file import's two steps (link a platform to
 * its stored servers, add the new servers with their addresses) and a list read by a condition.
 * Each runs off the caller's thread like the other ...Async members; writes of several rows share
 * one transaction.
 */
using Dapper;
using CALTAVIA.Entity;
using CALTAVIA.Repository.IDatabase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MT4ServerApi;
using static CALTAVIA.Repository.IDatabase.DbLibrary;

namespace CALTAVIA.Servicer
{
    public partial class LocalService
    {
        #region 窗体调用

        /// <summary>
        /// The serial number is the platform's ID: a stored platform is returned as it is, else one
        /// named after the number is added and returned. An empty number fails with C_PARAM_ERROR.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Task<Result<T_L_Platform>> GetOrAddPlatformBySerialAsync(string serialNo) => RunAsync(() =>
        {
            Result<T_L_Platform> result = new Result<T_L_Platform>();
            if (string.IsNullOrWhiteSpace(serialNo))
            {
                result.SetErr("交易序列号不能为空", ResultCode.C_PARAM_ERROR);
                return result;
            }
            serialNo = serialNo.Trim();
            using var db_c = CreateConnection(Database._blwc);
            using var tasc = db_c.BeginTransaction();
            try
            {
                var entity = db_c.QuerySingleOrDefault<T_L_Platform>(GetSelectSql<T_L_Platform>(null, nameof(T_L_Platform.PlatformId)), new { PlatformId = serialNo }, tasc);
                if (entity == null)
                {
                    entity = new T_L_Platform { PlatformId = serialNo, PlatName = serialNo, CreateTime = DateTime.Now };
                    throw_if_non_write(result, db_c.Insert(entity, tasc));
                }
                tasc.Commit();
                result.strong(entity);
            }
            catch (Exception ex)
            {
                tasc.Rollback();
                result.fail(ex.Message);
            }
            return result;
        }, false);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Task<Result<object>> AddTraderAsync(T_U_Trader entity) => RunAsync(() =>
        {
            Result<object> result = new Result<object>();
            try
            {
                using var db_c = CreateConnection(Database._bind);
                throw_if_non_write(result, db_c.Insert(entity));
            }
            catch (Exception ex)
            {
                result.fail(ex.Message);
            }
            return result;
        }, false);

        /// <summary>
        /// Adds a platform named as the server, its server and the server's address in one
        /// transaction. A server without a name or address fails with C_PARAM_ERROR.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Task<Result<object>> AddMt4ServerAsync(L_Server server) => RunAsync(() =>
        {
            Result<object> result = new Result<object>();
            if (string.IsNullOrWhiteSpace(server?.Name) || string.IsNullOrWhiteSpace(server.Host))
            {
                result.SetErr("服务器名称与地址不能为空", ResultCode.C_PARAM_ERROR);
                return result;
            }
            using var db_c = CreateConnection(Database._blwc);
            using var tasc = db_c.BeginTransaction();
            try
            {
                var plat = new T_L_Platform { PlatName = server.Name, CreateTime = DateTime.Now };
                throw_if_non_write(result, db_c.Insert(plat, tasc));
                InsertServers(db_c, tasc, result, new[] { new T_L_PlatServer { PlatformId = plat.PlatformId, ServerName = server.Name, F_Address = server.Host, F_Port = server.Port } }, plat.CreateTime);
                tasc.Commit();
            }
            catch (Exception ex)
            {
                tasc.Rollback();
                result.fail(ex.Message);
            }
            return result;
        }, false);

        /// <summary>
        /// Each detail names a server (PlatServerId) of the platform: that server's address rows
        /// get the platform's ID. Rows of servers not named stay as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Task<Result<object>> LinkPlatformServersAsync(string platformId, List<T_L_PlatSerDetail> details) => RunAsync(() =>
        {
            Result<object> result = new Result<object>();
            using var db_c = CreateConnection(Database._blwc);
            using var tasc = db_c.BeginTransaction();
            try
            {
                foreach (var items in details)
                {
                    throw_if_non_write(result, db_c.Execute(GetUpdateSql<T_L_PlatSerDetail>(nameof(T_L_PlatSerDetail.PlatformId), WhereField(nameof(T_L_PlatSerDetail.PlatServerId))), new { PlatformId = platformId, PlatServerId = items.PlatServerId }, tasc));
                }
                tasc.Commit();
            }
            catch (Exception ex)
            {
                tasc.Rollback();
                result.fail(ex.Message);
            }
            return result;
        }, false);

        /// <summary>
        /// Adds the servers in one transaction (InsertServers). An empty list adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Task<Result<object>> AddPlatServersAsync(List<T_L_PlatServer> servers) => RunAsync(() =>
        {
            Result<object> result = new Result<object>();
            using var db_c = CreateConnection(Database._blwc);
            using var tasc = db_c.BeginTransaction();
            try
            {
                InsertServers(db_c, tasc, result, servers, DateTime.Now);
                tasc.Commit();
            }
            catch (Exception ex)
            {
                tasc.Rollback();
                result.fail(ex.Message);
            }
            return result;
        }, false);

        /// <summary>
        /// Reads every row of T's table and keeps those meeting the condition.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Task<Result<List<T>>> GetListByConditionAsync<T>(Func<T, bool> condition) => RunAsync(() =>
        {
            Result<List<T>> result = new Result<List<T>>();
            try
            {
                using var db_c = CreateConnection(Database._bind);
                result.strong(db_c.Query<T>(GetSelectSql<T>()).Where(condition).ToList());
            }
            catch (Exception ex)
            {
                result.fail(ex.Message);
            }
            return result;
        }, false);

        /// <summary>
        /// Inserts each server and, for its address and port, one detail row of the same platform,
        /// so that a login finds it among the platform's servers.
        /// </summary>
        static void InsertServers(IDbConnection db_c, IDbTransaction tasc, Result<object> result, IEnumerable<T_L_PlatServer> servers, DateTime now)
        {
            foreach (var items in servers)
            {
                items.CreateTime = now;
                throw_if_non_write(result, db_c.Insert(items, tasc));
                throw_if_non_write(result, db_c.Insert(NewServerDetail(items, now), tasc));
            }
        }

        /// <summary>
        /// 服务器的地址详情（主服务器、交易）
        /// </summary>
        static T_L_PlatSerDetail NewServerDetail(T_L_PlatServer server, DateTime now) => new T_L_PlatSerDetail
        {
            PlatServerId = server.PlatServerId,
            PlatformId = server.PlatformId,
            ServerName = server.ServerName,
            ServerHost = server.F_Address,
            ServerPort = server.F_Port,
            ServerType = 2,
            ServerLevel = 1,
            CreateTime = now
        };

        #endregion
    }
}
