/*
 * Implements the local data service with Dapper. Each public method opens its own connection
 * through CreateConnection, runs SQL built by helpers such as GetSelectSql, GetDeleteSql and
 * GetUpdateSql, and wraps the outcome in a Result. Reads use Database._bind. A single-row lookup
 * that finds nothing fails with Err_NotExistObject; otherwise the rows are handed to strong.
 * Multi-step writes use Database._blwc with one transaction per call, and every write passes
 * through throw_if_non_write. Any exception inside the try rolls back the whole call and its
 * message goes to fail. No connection or transaction is kept between calls.
 */
using Dapper;
using CALTAVIA.Buffer;
using CALTAVIA.Common;
using CALTAVIA.Entity;
using CALTAVIA.Logger;
using CALTAVIA.Repository.IDatabase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static CALTAVIA.Repository.IDatabase.DbLibrary;
using EnumTable = System.EnumData_.Table;

namespace CALTAVIA.Servicer
{
    public partial class LocalService : BaseService<object>, ILocalService
    {
        /// <summary>
        /// These fields are static, so any value stored in them is shared by every LocalService
        /// instance and every part of this partial class.
        /// </summary>
        private static object[] lockObjects;
        private static InnerCacheVessel cacheVessel;
        private static IDbConnection dbConnection;

        #region 结构
        /// <summary>
        /// Creates in the local database (Master_Local_Base_Biz) the table of every entity this
        /// service reads or writes, and of the start log rows QuoteClientManage writes
        /// (T_L_TradeAccountLog) and the trader records the platform form writes (T_U_Trader),
        /// where missing; the program's start calls it once.
        /// </summary>
        public static void EnsureSchema()
        {
            DbLibrary.EnsureSchema(Database._bind, typeof(T_L_Dictionary), typeof(T_L_Platform), typeof(T_L_PlatServer), typeof(T_L_PlatSerDetail), typeof(T_L_TradeAccount), typeof(T_L_TradeAccountRisk), typeof(T_L_TradeAccountSymbol), typeof(T_L_TradeAccountBind), typeof(T_L_TradeAccountBindSyb), typeof(T_L_OrderSignal), typeof(T_L_OrderFollow), typeof(T_L_TradeAccountLog), typeof(T_U_Trader));
        }
        #endregion

        #region 平台管理
        /// <summary>
        /// Looks up one platform by ID and sends ZTai = true along with the ID as query parameters.
        /// QuerySingleOrDefault gives null when no row comes back, which becomes an
        /// Err_NotExistObject failure. More than one row makes Dapper throw, and with no try/catch
        /// that exception reaches the caller.
        /// </summary>
        public virtual Result<T_L_Platform> GetPlatform(string id)
        {
            Result<T_L_Platform> result = new Result<T_L_Platform>();

            T_L_Platform entity = null;
            using (var db_c = CreateConnection(Database._bind))
                entity = db_c.QuerySingleOrDefault<T_L_Platform>(GetSelectSql<T_L_Platform>(null, nameof(T_L_Platform.PlatformId)), new { PlatformId = id, ZTai = true });

            if (entity == null)
            {
                result.fail(Lang.Err_NotExistObject.GetDescription());
                return result;
            }
            else
                result.strong(entity);
            return result;
        }

        /// <summary>
        /// Reads the platforms with ZTai = true as parameter. An empty table gives a successful
        /// result holding an empty list, never a failure.
        /// </summary>
        public virtual Result<List<T_L_Platform>> GetPlatformList()
        {
            Result<List<T_L_Platform>> result = new Result<List<T_L_Platform>>();
            List<T_L_Platform> entitys = null;
            // ToList runs inside the using block, so every row is read before the connection is
            // disposed.
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_Platform>(GetSelectSql<T_L_Platform>(), new { ZTai = true }).ToList();
            result.strong(entitys);

            return result;
        }
        /// <summary>
        /// Inserts one platform inside its own transaction. The using declarations dispose the
        /// transaction first and then the connection when the method returns, after Commit or
        /// Rollback has run.
        /// </summary>
        public virtual Result<object> AddPlatform(T_L_Platform entity)
        {
            Result<object> result = new Result<object>();
            using var db_c = CreateConnection(Database._blwc);
            using var tasc = db_c.BeginTransaction();
            try
            {
                throw_if_non_write(result, db_c.Insert(entity, tasc));

                tasc.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes the insert and the exception text becomes the failure message,
                // so callers get a failed Result instead of an exception.
                tasc.Rollback();
                result.fail(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Single write with no transaction and no try/catch. Any exception from the connection or
        /// from LightUpdate reaches the caller instead of becoming a failed Result.
        /// </summary>
        public virtual Result<object> UpdatePlatform(T_L_Platform entity)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._bind))
                return throw_if_non_write(result, db_c.LightUpdate(entity));
        }

        /// <summary>
        /// Deletes a platform, its servers and their detail rows, the last two matched by
        /// PlatformId. All three deletes share one transaction: if any of them throws, the earlier
        /// ones are rolled back, so the platform never disappears while its servers remain.
        /// </summary>
        public virtual Result<object> DelPlatform(string id)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_Platform>(), new { PlatformId = id }, tasc));
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_PlatServer>(nameof(T_L_PlatServer.PlatformId)), new { PlatformId = id }, tasc));
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_PlatSerDetail>(nameof(T_L_PlatSerDetail.PlatformId)), new { PlatformId = id }, tasc));
                    tasc.Commit();
                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike GetPlatform and GetTradeAccount, only the ID is passed here, with no ZTai value.
        /// </summary>
        public virtual Result<T_L_PlatServer> GetPlatServer(string id)
        {
            Result<T_L_PlatServer> result = new Result<T_L_PlatServer>();

            T_L_PlatServer entity = null;
            using (var db_c = CreateConnection(Database._bind))
                entity = db_c.QuerySingleOrDefault<T_L_PlatServer>(GetSelectSql<T_L_PlatServer>(null, nameof(T_L_PlatServer.PlatServerId)), new { PlatServerId = id });

            if (entity == null)
            {
                result.fail(Lang.Err_NotExistObject.GetDescription());
                return result;
            }
            else
                result.strong(entity);

            return result;
        }

        /// <summary>
        /// Returns the server rows read with no parameters at all.
        /// </summary>
        public virtual Result<List<T_L_PlatServer>> GetPlatServerList()
        {
            Result<List<T_L_PlatServer>> result = new Result<List<T_L_PlatServer>>();
            List<T_L_PlatServer> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_PlatServer>(GetSelectSql<T_L_PlatServer>()).ToList();
            result.strong(entitys);

            return result;
        }
        /// <summary>
        /// Same read as the overload above, with the platform ID passed as the PlatformId
        /// parameter.
        /// </summary>
        public virtual Result<List<T_L_PlatServer>> GetPlatServerList(string platformId)
        {
            Result<List<T_L_PlatServer>> result = new Result<List<T_L_PlatServer>>();
            List<T_L_PlatServer> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_PlatServer>(GetSelectSql<T_L_PlatServer>(null, nameof(T_L_PlatServer.PlatformId)), new { PlatformId = platformId }).ToList();
            result.strong(entitys);

            return result;
        }

        /// <summary>
        /// Deletes one server and, in the same transaction, the detail rows whose PlatServerId
        /// equals that server's ID. A failure in either delete leaves both tables as they were.
        /// </summary>
        public virtual Result<object> DelPlatServer(string id)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_PlatServer>(), new { PlatServerId = id }, tasc));
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_PlatSerDetail>(nameof(T_L_PlatSerDetail.PlatServerId)), new { PlatServerId = id }, tasc));
                    tasc.Commit();
                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Synchronises a platform's servers and their symbol details with the given lists in one
        /// transaction. It upserts the incoming servers, deletes the platform's stored servers that
        /// are missing from serverList, then upserts and prunes details for the incoming servers.
        /// Example: stored A, B, C and incoming A, D gives A an updated ServerName, D inserted
        /// with PlatformId set, and B and C deleted (their detail rows stay until DelPlatform).
        /// A new detail gets PlatformId set too. A null serverList throws at the first foreach
        /// inside the try, so the call rolls back and fails.
        /// </summary>
        public virtual Result<object> ImportPlatServerPartial(string platformId, List<T_L_PlatServer> serverList, List<T_L_PlatSerDetail> serverDetailList)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {

                    #region 增量
                    // Matching is by server ID only. A new server is inserted with PlatformId
                    // forced to platformId. An existing one keeps every stored field except
                    // ServerName, which is copied from the incoming item, so its stored
                    // PlatformId is left as it was.
                    foreach (var items in serverList)
                    {
                        var eta = db_c.QuerySingleOrDefault<T_L_PlatServer>(GetSelectSql<T_L_PlatServer>(null, nameof(T_L_PlatServer.PlatServerId)), new { PlatServerId = items.PlatServerId }, tasc);
                        if (eta == null)
                        {
                            items.PlatformId = platformId;
                            throw_if_non_write(result, db_c.Insert(items, tasc));
                        }
                        else
                        {
                            eta.ServerName = items.ServerName;
                            throw_if_non_write(result, db_c.Update(eta, tasc));

                        }
                    }
                    #endregion

                    #region 差量，比对列表移除，剩余的需要删除
                    // Re-reads the platform's servers after the upserts, so newly inserted ones
                    // are included. It keeps only those whose ID is absent from serverList and
                    // deletes each by ID. An empty serverList therefore deletes every server read
                    // for the platform. The Exists scan costs stored rows times serverList.Count.
                    var entitysA = db_c.Query<T_L_PlatServer>(GetSelectSql<T_L_PlatServer>(null, nameof(T_L_PlatServer.PlatformId)), new { PlatformId = platformId }, tasc)
                        .Where(e => !serverList.Exists(s => s.PlatServerId == e.PlatServerId)).ToList();
                    foreach (var eta in entitysA)
                        throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_PlatServer>(), new { PlatServerId = eta.PlatServerId }, tasc));
                    #endregion


                    #region 明细导入
                    // Set of incoming server IDs, used to filter the details. Assigning through
                    // the indexer instead of Add means a repeated server ID overwrites its entry
                    // rather than throwing.
                    var prid_ids = new Dictionary<string, string>();
                    serverList.ForEach(e => prid_ids[e.PlatServerId] = e.PlatServerId);

                    // When serverDetailList is null or empty, the whole detail step is skipped,
                    // and existing detail rows are left unchanged rather than cleared.
                    if (serverDetailList != null && serverDetailList.Count > 0)
                    {
                        foreach (var items in serverDetailList)
                        {
                            // A detail whose PlatServerId is not among the incoming servers is
                            // neither inserted nor updated.
                            if (!prid_ids.ContainsKey(items.PlatServerId))
                                continue;

                            // Upserts by detail ID. A new detail is inserted as given and keeps
                            // its own PlatServerId. An existing one gets only MarkerID,
                            // SrcMarkerID, SrcFullCode and SrcSymbol replaced.
                            var eta = db_c.QuerySingleOrDefault<T_L_PlatSerDetail>(GetSelectSql<T_L_PlatSerDetail>(null, nameof(T_L_PlatSerDetail.PlatSerDetailId)), new { PlatSerDetailId = items.PlatSerDetailId }, tasc);
                            if (eta == null)
                            {
                                items.PlatformId = platformId;
                                throw_if_non_write(result, db_c.Insert(items, tasc));
                            }
                            else
                            {
                                eta.MarkerID = items.MarkerID;
                                eta.SrcMarkerID = items.SrcMarkerID;
                                eta.SrcFullCode = items.SrcFullCode;
                                eta.SrcSymbol = items.SrcSymbol;
                                throw_if_non_write(result, db_c.Update(eta, tasc));
                            }
                        }

                        #region 差量，比对列表移除，剩余的需要删除
                        // For each incoming server, deletes its stored details whose ID does not
                        // appear anywhere in serverDetailList. Example: server A stores d1 and d3
                        // while the list holds only d1, so d3 is deleted. Matching is by ID
                        // against the whole list, not per server.
                        foreach (var prid in prid_ids.Keys)
                        {
                            var entitysB = db_c.Query<T_L_PlatSerDetail>(GetSelectSql<T_L_PlatSerDetail>(null, nameof(T_L_PlatSerDetail.PlatServerId)), new { PlatServerId = prid }, tasc)
                                .Where(e => !serverDetailList.Exists(d => d.PlatSerDetailId == e.PlatSerDetailId)).ToList();
                            foreach (var eta in entitysB)
                                throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_PlatSerDetail>(), new { PlatSerDetailId = eta.PlatSerDetailId }, tasc));
                        }
                        #endregion
                    }
                    // Commit runs only after servers and details are both synchronised. An
                    // exception at any earlier step rolls back the server changes as well.
                    tasc.Commit();

                    #endregion

                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns one server's detail rows, passing the server ID as PlatServerId.
        /// </summary>
        public virtual Result<List<T_L_PlatSerDetail>> GetPlatSerDetailList(string serverId)
        {
            Result<List<T_L_PlatSerDetail>> result = new Result<List<T_L_PlatSerDetail>>();
            List<T_L_PlatSerDetail> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_PlatSerDetail>(GetSelectSql<T_L_PlatSerDetail>(null, nameof(T_L_PlatSerDetail.PlatServerId)), new { PlatServerId = serverId }).ToList();
            result.strong(entitys);
            return result;
        }
        #endregion

        #region 账户管理

        /// <summary>
        /// Looks up one account by ID with ZTai = true. No row gives Err_NotExistObject, and
        /// several rows make Dapper throw to the caller.
        /// </summary>
        public virtual Result<T_L_TradeAccount> GetTradeAccount(string id)
        {
            var result = new Result<T_L_TradeAccount>();

            T_L_TradeAccount entity = null;
            using (var db_c = CreateConnection(Database._bind))
                entity = db_c.QuerySingleOrDefault<T_L_TradeAccount>(GetSelectSql<T_L_TradeAccount>(null, nameof(T_L_TradeAccount.TradeAccountId)), new { TradeAccountId = id, ZTai = true });

            if (entity == null)
            {
                result.fail(Lang.Err_NotExistObject.GetDescription());
                return result;
            }
            else
                result.strong(entity);

            return result;
        }

        /// <summary>
        /// The enum is passed as-is as the Type parameter, while the update methods below cast
        /// their enums to int before sending them.
        /// </summary>
        public virtual Result<List<T_L_TradeAccount>> GetTradeAccountList(EnumTable.T_L_TradeAccount.Type type)
        {
            Result<List<T_L_TradeAccount>> result = new Result<List<T_L_TradeAccount>>();
            List<T_L_TradeAccount> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_TradeAccount>(GetSelectSql<T_L_TradeAccount>(null, nameof(T_L_TradeAccount.Type)), new { Type = type }).ToList();
            result.strong(entitys);
            return result;
        }
        public virtual Result<List<T_L_TradeAccount>> GetTradeAccountList()
        {
            Result<List<T_L_TradeAccount>> result = new Result<List<T_L_TradeAccount>>();
            List<T_L_TradeAccount> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_TradeAccount>(GetSelectSql<T_L_TradeAccount>()).ToList();
            result.strong(entitys);

            return result;
        }

        public virtual Result<List<T_L_TradeAccountRisk>> GetTradeAccountRiskList()
        {
            Result<List<T_L_TradeAccountRisk>> result = new Result<List<T_L_TradeAccountRisk>>();
            List<T_L_TradeAccountRisk> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_TradeAccountRisk>(GetSelectSql<T_L_TradeAccountRisk>()).ToList();
            result.strong(entitys);

            return result;
        }
        /// <summary>
        /// Risk rows are looked up by account number (Account), not by account ID, together with
        /// ZTai = true.
        /// </summary>
        public virtual Result<T_L_TradeAccountRisk> GetTradeAccountRisk(int account)
        {
            var result = new Result<T_L_TradeAccountRisk>();

            T_L_TradeAccountRisk entity = null;
            using (var db_c = CreateConnection(Database._bind))
                entity = db_c.QuerySingleOrDefault<T_L_TradeAccountRisk>(GetSelectSql<T_L_TradeAccountRisk>(null, nameof(T_L_TradeAccountRisk.Account)), new { Account = account, ZTai = true });

            if (entity == null)
            {
                result.fail(Lang.Err_NotExistObject.GetDescription());
                return result;
            }
            else
                result.strong(entity);

            return result;
        }
        public virtual Result<List<T_L_TradeAccountSymbol>> GetTradeAccountSymbolList()
        {
            Result<List<T_L_TradeAccountSymbol>> result = new Result<List<T_L_TradeAccountSymbol>>();
            List<T_L_TradeAccountSymbol> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_TradeAccountSymbol>(GetSelectSql<T_L_TradeAccountSymbol>()).ToList();
            result.strong(entitys);

            return result;
        }
        /// <summary>
        /// Same symbol read as the unfiltered overload, with the account type passed as Type.
        /// </summary>
        public virtual Result<List<T_L_TradeAccountSymbol>> GetTradeAccountSymbolList(EnumTable.T_L_TradeAccount.Type type)
        {
            Result<List<T_L_TradeAccountSymbol>> result = new Result<List<T_L_TradeAccountSymbol>>();
            List<T_L_TradeAccountSymbol> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_TradeAccountSymbol>(GetSelectSql<T_L_TradeAccountSymbol>(null, nameof(T_L_TradeAccountSymbol.Type)), new { Type = type }).ToList();
            result.strong(entitys);
            return result;
        }
        /// <summary>
        /// Returns the symbols of one account, matched through TradeAccountId.
        /// </summary>
        public virtual Result<List<T_L_TradeAccountSymbol>> GetTradeAccountSymbolList(string accountId)
        {
            Result<List<T_L_TradeAccountSymbol>> result = new Result<List<T_L_TradeAccountSymbol>>();
            List<T_L_TradeAccountSymbol> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_TradeAccountSymbol>(GetSelectSql<T_L_TradeAccountSymbol>(null, nameof(T_L_TradeAccountSymbol.TradeAccountId)), new { TradeAccountId = accountId }).ToList();
            result.strong(entitys);

            return result;
        }

        /// <summary>
        /// Inserts through a raw Execute, with Dapper binding the entity's properties to the
        /// parameters of the statement from GetInsertSql. There is no transaction or try/catch, so
        /// database errors reach the caller.
        /// </summary>
        public virtual Result<object> AddTradeAccount(T_L_TradeAccount entity)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._bind))
                return throw_if_non_write(result, db_c.Execute(GetInsertSql<T_L_TradeAccount>(), entity));
        }
        /// <summary>
        /// Creates an account and, in one transaction, writes its risk row and replaces its symbol
        /// list. The risk row is keyed by account number: an existing row for entity_risk.Account
        /// is updated with LightUpdate, otherwise a new one is inserted. Re-adding an account
        /// number therefore reuses its old risk row. A null entity_risk throws at the lookup,
        /// before any write, and the call fails.
        /// </summary>
        public virtual Result<object> AddTradeAccountWithExSymbols(T_L_TradeAccount entity, T_L_TradeAccountRisk entity_risk, List<T_L_TradeAccountSymbol> entity_symbls)
        {
            var result = new Result<object>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    var storedRisk = db_c.QuerySingleOrDefault<T_L_TradeAccountRisk>(GetSelectSql<T_L_TradeAccountRisk>(null, nameof(T_L_TradeAccountRisk.Account)), new { Account = entity_risk.Account }, tasc);
                    throw_if_non_write(result, db_c.Insert(entity, tasc));

                    if (storedRisk == null)
                        throw_if_non_write(result, db_c.Insert(entity_risk, tasc));
                    else
                    {
                        // The stored row keeps its key, so the update lands on it.
                        entity_risk.TradeAccountRiskId = storedRisk.TradeAccountRiskId;
                        throw_if_non_write(result, db_c.LightUpdate(entity_risk, tasc));
                    }


                    // Deleting the symbols stored under entity.TradeAccountId before InsertAll makes the
                    // stored list end up equal to entity_symbls. InsertAll writes the symbols as
                    // given; nothing here sets their TradeAccountId to entity.TradeAccountId.
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccountSymbol>(nameof(T_L_TradeAccountSymbol.TradeAccountId)), new { TradeAccountId = entity.TradeAccountId }, tasc));
                    throw_if_non_write(result, db_c.InsertAll(entity_symbls, tasc));

                    tasc.Commit();
                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Removes a signal or follower account with its bindings and binding symbols in one
        /// transaction. It returns the bindings that were read before the deletes ran.
        /// </summary>
        public virtual Result<List<T_L_TradeAccountBind>> DelTradeAccount(string id, EnumTable.T_L_TradeAccount.Type type)
        {
            Result<List<T_L_TradeAccountBind>> result = new Result<List<T_L_TradeAccountBind>>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    switch (type)
                    {
                        // The bindings are queried first, inside the transaction, so the returned
                        // list reflects the state before the deletes.
                        case EnumTable.T_L_TradeAccount.Type.Signal: //信号源移除
                            {
                                var entitys = db_c.Query<T_L_TradeAccountBind>(GetSelectSql<T_L_TradeAccountBind>(null, nameof(T_L_TradeAccountBind.TradeAccountSignalId)), new { TradeAccountSignalId = id }, tasc).ToList();
                                throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccountBind>(nameof(T_L_TradeAccountBind.TradeAccountSignalId)), new { TradeAccountSignalId = id }, tasc));
                                // Binding symbols are matched here by TradeAccountSignalId, but
                                // by TradeAccountFollowId in the follower case below.
                                throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccountBindSyb>(nameof(T_L_TradeAccountBindSyb.TradeAccountSignalId)), new { TradeAccountSignalId = id }, tasc));
                                throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccount>(), new { TradeAccountId = id }, tasc));
                                result.strong(entitys);
                                tasc.Commit();
                                break;
                            }
                        case EnumTable.T_L_TradeAccount.Type.Follow: //跟单账户移除
                            {

                                var entitys = db_c.Query<T_L_TradeAccountBind>(GetSelectSql<T_L_TradeAccountBind>(null, nameof(T_L_TradeAccountBind.TradeAccountFollowId)), new { TradeAccountFollowId = id }, tasc).ToList();
                                throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccountBind>(nameof(T_L_TradeAccountBind.TradeAccountFollowId)), new { TradeAccountFollowId = id }, tasc));
                                throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccountBindSyb>(nameof(T_L_TradeAccountBindSyb.TradeAccountFollowId)), new { TradeAccountFollowId = id }, tasc));
                                throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccount>(), new { TradeAccountId = id }, tasc));
                                result.strong(entitys);
                                tasc.Commit();
                                break;
                            }
                        // Any other type fails without committing. No write has run, and the using
                        // declaration disposes the open transaction.
                        default:
                            result.fail();
                            break;
                    }


                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Rewrites the take-profit, stop-loss and margin-level limits and their update time. The
        /// update is keyed through WhereField on Account, the account number, not on ID.
        /// </summary>
        public virtual Result<object> UpdateTradeAccountRisk(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._bind))
                return throw_if_non_write(result, db_c.Execute(GetUpdateSql<T_L_TradeAccountRisk>("LimitTakeProfit,LimitStopLoss,LimitMarginLevel,LimitUpdateTime", WhereField(nameof(T_L_TradeAccountRisk.Account))), new { Account = account, LimitTakeProfit = limitTakeProfit, LimitStopLoss = limitStopLoss, LimitMarginLevel = limitMarginLevel, LimitUpdateTime = limitUpdateTime }));
        }
        /// <summary>
        /// Same limit update as the overload above, plus RiskStatus, which is cast to int before it
        /// is sent.
        /// </summary>
        public virtual Result<object> UpdateTradeAccountRisk(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime, EnumTable.T_L_TradeAccountRisk.RiskStatus riskStatus)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._bind))
                return throw_if_non_write(result, db_c.Execute(GetUpdateSql<T_L_TradeAccountRisk>("LimitTakeProfit,LimitStopLoss,LimitMarginLevel,LimitUpdateTime,RiskStatus", WhereField(nameof(T_L_TradeAccountRisk.Account))), new { Account = account, LimitTakeProfit = limitTakeProfit, LimitStopLoss = limitStopLoss, LimitMarginLevel = limitMarginLevel, LimitUpdateTime = limitUpdateTime, RiskStatus = (int)riskStatus }));
        }
        /// <summary>
        /// Records a risk event: status and type (both cast to int), the event time, the value that
        /// triggered it, a remark, and the three limits in force at that moment. Only the Snap_
        /// copies of the limits are passed, not the Limit fields.
        /// </summary>
        public virtual Result<object> UpdateTradeAccountRisk(int account, EnumTable.T_L_TradeAccountRisk.RiskStatus riskStatus, EnumTable.T_L_TradeAccountRisk.RiskType riskType, DateTime riskTime, decimal snap_Value, string snap_Remark, decimal snap_LimitTakeProfit, decimal snap_LimitStopLoss, decimal snap_LimitMarginLevel)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._bind))
                return throw_if_non_write(result, db_c.Execute(GetUpdateSql<T_L_TradeAccountRisk>("RiskStatus,RiskType,RiskTime,Snap_Value,Snap_Remark,Snap_LimitTakeProfit,Snap_LimitStopLoss,Snap_LimitMarginLevel", WhereField(nameof(T_L_TradeAccountRisk.Account))), new { Account = account, RiskStatus = (int)riskStatus, RiskType = (int)riskType, RiskTime = riskTime, Snap_Value = snap_Value, Snap_Remark = snap_Remark, Snap_LimitTakeProfit = snap_LimitTakeProfit, Snap_LimitStopLoss = snap_LimitStopLoss, Snap_LimitMarginLevel = snap_LimitMarginLevel }));
        }
        /// <summary>
        /// Changes only the password, on the account whose TradeAccountId is id.
        /// </summary>
        public virtual Result<object> UpdateTradeAccountPwd(string id, string pwd)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._bind))
                return throw_if_non_write(result, db_c.Execute(GetUpdateSql<T_L_TradeAccount>(nameof(T_L_TradeAccount.TradePwd)), new { TradeAccountId = id, TradePwd = pwd }));
        }

        /// <summary>
        /// Replaces an account's symbol list by deleting every row with TradeAccountId = id and then
        /// running InsertAll with the new list, in one transaction. A failed insert restores the
        /// previous list instead of leaving the account with none.
        /// </summary>
        public virtual Result<object> ExTradeAccountSymbols(string id, List<T_L_TradeAccountSymbol> entity_symbls)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccountSymbol>(nameof(T_L_TradeAccountSymbol.TradeAccountId)), new { TradeAccountId = id }, tasc));
                    throw_if_non_write(result, db_c.InsertAll(entity_symbls, tasc));
                    tasc.Commit();
                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }
        /// <summary>
        /// Same replacement as ExTradeAccountSymbols, with the password update as the first step of
        /// the same transaction. If any later step fails, the password change is rolled back too.
        /// </summary>
        public virtual Result<object> ExTradeAccountPwdWithExSymbols(string id, string pwd, List<T_L_TradeAccountSymbol> entity_symbls)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    throw_if_non_write(result, db_c.Execute(GetUpdateSql<T_L_TradeAccount>(nameof(T_L_TradeAccount.TradePwd)), new { TradeAccountId = id, TradePwd = pwd }, tasc));
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccountSymbol>(nameof(T_L_TradeAccountSymbol.TradeAccountId)), new { TradeAccountId = id }, tasc));
                    throw_if_non_write(result, db_c.InsertAll(entity_symbls, tasc));
                    tasc.Commit();
                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Sets InnerStatus (cast to int), Remark and UpdateTime on the account whose
        /// TradeAccountId equals accountId. The update is keyed through WhereField on it.
        /// </summary>
        public virtual Result<object> UpdateTradeAccountStatus(string accountId, EnumTable.T_L_TradeAccount.InnerStatus status, string remark, DateTime updateTime)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._bind))
                return throw_if_non_write(result, db_c.Execute(GetUpdateSql<T_L_TradeAccount>("InnerStatus,Remark,UpdateTime", WhereField(nameof(T_L_TradeAccount.TradeAccountId))), new { TradeAccountId = accountId, InnerStatus = (int)status, Remark = remark, UpdateTime = updateTime }));
        }
        /// <summary>
        /// Same status update, which also stores the latest Equity and Balance figures.
        /// </summary>
        public virtual Result<object> UpdateTradeAccountStatus(string accountId, EnumTable.T_L_TradeAccount.InnerStatus status, string remark, decimal equity, decimal balance, DateTime updateTime)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._bind))
                return throw_if_non_write(result, db_c.Execute(GetUpdateSql<T_L_TradeAccount>("InnerStatus,Remark,Equity,Balance,UpdateTime", WhereField(nameof(T_L_TradeAccount.TradeAccountId))), new { TradeAccountId = accountId, InnerStatus = (int)status, Remark = remark, Equity = equity, Balance = balance, UpdateTime = updateTime }));
        }
        #endregion
        #region 关联管理
        /// <summary>
        /// Returns every binding row, read with no parameters.
        /// </summary>
        public virtual Result<List<T_L_TradeAccountBind>> GetTradeAccountBindList()
        {
            Result<List<T_L_TradeAccountBind>> result = new Result<List<T_L_TradeAccountBind>>();
            List<T_L_TradeAccountBind> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_TradeAccountBind>(GetSelectSql<T_L_TradeAccountBind>()).ToList();
            result.strong(entitys);

            return result;
        }
        /// <summary>
        /// Chooses the filter column from the account type: Signal matches
        /// TradeAccountSignalId and Follow matches TradeAccountFollowId. For any other
        /// type no query runs, entitys stays null, and that null is what strong receives.
        /// </summary>
        public virtual Result<List<T_L_TradeAccountBind>> GetTradeAccountBindList(string accountId, EnumTable.T_L_TradeAccount.Type type)
        {
            Result<List<T_L_TradeAccountBind>> result = new Result<List<T_L_TradeAccountBind>>();
            List<T_L_TradeAccountBind> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                switch (type)
                {
                    case EnumTable.T_L_TradeAccount.Type.Signal:
                        entitys = db_c.Query<T_L_TradeAccountBind>(GetSelectSql<T_L_TradeAccountBind>(null, nameof(T_L_TradeAccountBind.TradeAccountSignalId)), new { TradeAccountSignalId = accountId }).ToList();
                        break;
                    case EnumTable.T_L_TradeAccount.Type.Follow:
                        entitys = db_c.Query<T_L_TradeAccountBind>(GetSelectSql<T_L_TradeAccountBind>(null, nameof(T_L_TradeAccountBind.TradeAccountFollowId)), new { TradeAccountFollowId = accountId }).ToList();
                        break;
                }
            result.strong(entitys);

            return result;
        }
        /// <summary>
        /// Finds bindings by account number instead of account ID, using a scratch
        /// T_L_TradeAccountBind to hold the value. For Signal it goes into
        /// AccountSignal, for Follow into AccountFollow, and that field is the where field. Any other type fails with Err_NotExistType formatted with the type, and no query
        /// runs.
        /// </summary>
        public virtual Result<List<T_L_TradeAccountBind>> GetTradeAccountBindListByAccount(int account, EnumTable.T_L_TradeAccount.Type type)
        {
            Result<List<T_L_TradeAccountBind>> result = new Result<List<T_L_TradeAccountBind>>();

            List<T_L_TradeAccountBind> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
            {
                var filter = new T_L_TradeAccountBind();
                switch (type)
                {
                    case EnumTable.T_L_TradeAccount.Type.Signal:
                        filter.AccountSignal = account;
                        filter.TradeAccountFollowId = string.Empty;
                        break;
                    case EnumTable.T_L_TradeAccount.Type.Follow:
                        filter.AccountFollow = account;
                        filter.TradeAccountSignalId = string.Empty;
                        break;
                    default:
                        result.fail(Lang.Err_NotExistType.GetDescription(new { type }));
                        return result;
                }
                entitys = db_c.Query<T_L_TradeAccountBind>(GetSelectSql<T_L_TradeAccountBind>(null, type == EnumTable.T_L_TradeAccount.Type.Signal ? nameof(T_L_TradeAccountBind.AccountSignal) : nameof(T_L_TradeAccountBind.AccountFollow)), new { filter.AccountSignal, filter.AccountFollow }).ToList();
            }
            result.strong(entitys);
            return result;
        }

        /// <summary>
        /// Lists binding-symbol rows for an account. For Follow it is a plain filter on
        /// TradeAccountFollowId. For Signal it first checks whether any binding names this
        /// account as TradeAccountSignalId, then picks one of two joins. Any other type leaves
        /// entitys null. This read uses Database._blwc but opens no transaction.
        /// </summary>
        public virtual Result<List<T_L_TradeAccountBindSyb>> GetTradeAccountBindSymbolAllList(string accountId, EnumTable.T_L_TradeAccount.Type type)
        {
            Result<List<T_L_TradeAccountBindSyb>> result = new Result<List<T_L_TradeAccountBindSyb>>();

            List<T_L_TradeAccountBindSyb> entitys = null;
            using (var db_c = CreateConnection(Database._blwc))
            {
                switch (type)
                {
                    // binds is the existence check. Its Count() is evaluated twice below, once to
                    // pick the SQL text and once to pick the parameter object. Both calls see the
                    // same rows, because Dapper's Query buffers its results by default.
                    case EnumTable.T_L_TradeAccount.Type.Signal:
                        {
                            //由於產品上需求所有單量需要為設剛開始有信號時全部跟隨所以補全算法
                            var binds = db_c.Query<T_L_TradeAccountBind>(GetSelectSql<T_L_TradeAccountBind>(null, nameof(T_L_TradeAccountBind.TradeAccountSignalId)), new { TradeAccountSignalId = accountId });
                            // With bindings present, the join links each symbol row B to its
                            // binding S and requires both to name the same follower A and signal
                            // account A1. It then joins A1's server P1 and details D1 so that
                            // B.MarkerID equals D1.MarkerID and the binding's signal account
                            // number equals D1.SrcMarkerID, and it limits S to accountId. The
                            // fallback keeps only the account joins, with no accountId filter.
                            // Both queries require A and A1 to have the passed Type. The (object)
                            // cast gives the two anonymous parameter types a common type for the
                            // ternary.
                            entitys = db_c.Query<T_L_TradeAccountBindSyb>(binds.Count() != 0 ? "SELECT " + "B.* FROM T_L_TradeAccountBindSyb B INNER JOIN T_L_TradeAccountBind S ON B.TradeAccountBindId = S.TradeAccountBindId INNER JOIN T_L_TradeAccount A ON B.TradeAccountFollowId = A.TradeAccountId AND S.TradeAccountFollowId = A.TradeAccountId INNER JOIN T_L_TradeAccount A1 ON B.TradeAccountSignalId = A1.TradeAccountId AND S.TradeAccountSignalId = A1.TradeAccountId INNER JOIN T_L_PlatServer P1 ON A1.PlatServerId = P1.PlatServerId INNER JOIN T_L_PlatSerDetail D1 ON P1.PlatServerId = D1.PlatServerId AND " + BracketsWhere("B", nameof(T_L_TradeAccountBindSyb.MarkerID), true) + " ANd S." + nameof(T_L_TradeAccountBind.TradeAccountSignalId) + " = @" + nameof(T_L_TradeAccountBind.TradeAccountSignalId) + " AND B." + nameof(T_L_TradeAccountBindSyb.MarkerID) + " = D1.MarkerID AND S." + nameof(T_L_TradeAccountBind.AccountSignal) + " = D1.SrcMarkerID WHERE A.Type = @Type AND A1.Type = @Type" : "SELECT " + "B.* FROM T_L_TradeAccountBindSyb B INNER JOIN T_L_TradeAccountBind S ON B.TradeAccountBindId = S.TradeAccountBindId INNER JOIN T_L_TradeAccount A ON B.TradeAccountFollowId = A.TradeAccountId AND S.TradeAccountFollowId = A.TradeAccountId INNER JOIN T_L_TradeAccount A1 ON B.TradeAccountSignalId = A1.TradeAccountId AND S.TradeAccountSignalId = A1.TradeAccountId WHERE A.Type = @Type AND A1.Type = @Type", binds.Count() != 0 ? (object)new { TradeAccountSignalId = accountId, Type = type } : new { Type = type }).ToList();
                        }
                        break;
                    case EnumTable.T_L_TradeAccount.Type.Follow:
                        // Literal query on TradeAccountFollowId, with accountId as its only
                        // parameter.
                        entitys = db_c.Query<T_L_TradeAccountBindSyb>("SELECT * FROM T_L_TradeAccountBindSyb WHERE TradeAccountFollowId = @TradeAccountFollowId", new { TradeAccountFollowId = accountId }).ToList();
                        break;
                }

            }
            result.strong(entitys);
            return result;
        }
        /// <summary>
        /// Reads one binding's symbol rows, passing the binding ID as TradeAccountBindID.
        /// </summary>
        public virtual Result<List<T_L_TradeAccountBindSyb>> GetTradeAccountBindSymbolList(string tradeAccountBindId)
        {
            Result<List<T_L_TradeAccountBindSyb>> result = new Result<List<T_L_TradeAccountBindSyb>>();
            List<T_L_TradeAccountBindSyb> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_TradeAccountBindSyb>(GetSelectSql<T_L_TradeAccountBindSyb>(null, nameof(T_L_TradeAccountBindSyb.TradeAccountBindId)), new { TradeAccountBindId = tradeAccountBindId }).ToList();
            result.strong(entitys);

            return result;
        }

        /// <summary>
        /// Rebuilds a follower's bindings in one transaction. First every binding and
        /// binding-symbol row with TradeAccountFollowId = id_follow is deleted, then the new
        /// bindings are inserted, then their symbol rows. A failure at any step keeps the old rows.
        /// </summary>
        public virtual Result<object> ExTradeAccountBind(string id_follow, List<T_L_TradeAccountBind> newAccountBindSignals, List<T_L_TradeAccountBindSyb> newAccountBindSignalsSymbols)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    //先移除当前跟随账号的绑定
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccountBind>(nameof(T_L_TradeAccountBind.TradeAccountFollowId)), new { TradeAccountFollowId = id_follow }, tasc));
                    //再移除当前跟随账号中所有的信号源标识符
                    throw_if_non_write(result, db_c.Execute(GetDeleteSql<T_L_TradeAccountBindSyb>(nameof(T_L_TradeAccountBindSyb.TradeAccountFollowId)), new { TradeAccountFollowId = id_follow }, tasc));

                    //重新添加勾选账户
                    throw_if_non_write(result, db_c.Insert(newAccountBindSignals, tasc, false));

                    throw_if_non_write(result, db_c.Insert(newAccountBindSignalsSymbols, tasc, false));

                    tasc.Commit();

                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }

        public virtual Result<string> GenTradeAccountFp()
        {
            Result<string> result = new Result<string>();



            result.fail("无实现");

            return result;
        }
        #endregion


        #region 订单管理

        /// <summary>
        /// For Signal, ExecuteScalar counts the rows of T_L_OrderSignal. For Follow the count is always 0
        /// without touching the database. Other types fail with Err_NotExistType.
        /// </summary>
        public virtual Result<int> GetTradeOrderCount(EnumTable.T_L_TradeAccount.Type type)
        {
            Result<int> result = new Result<int>();
            int count = 0;
            using (var db_c = CreateConnection(Database._bind))
            {
                switch (type)
                {
                    case EnumTable.T_L_TradeAccount.Type.Signal:
                        count = db_c.ExecuteScalar<int>(GetSelectSql<T_L_OrderSignal>("COUNT(*)"));
                        break;
                    case EnumTable.T_L_TradeAccount.Type.Follow:
                        count = 0;
                        break;
                    default:
                        result.fail(Lang.Err_NotExistType.GetDescription(new { type }));
                        return result;
                }
            }
            result.strong(count);
            return result;
        }
        /// <summary>
        /// Returns the signal orders of one account and order type. The where fields are given as
        /// the literal names "Account" and "Type", and type is the order-type enum, not the
        /// account-type enum used elsewhere.
        /// </summary>
        public virtual Result<List<T_L_OrderSignal>> GetTradeOrderList_Signal(int account, EnumTable.T_L_OrderCommon.Type type)
        {
            Result<List<T_L_OrderSignal>> result = new Result<List<T_L_OrderSignal>>();
            List<T_L_OrderSignal> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_OrderSignal>(GetSelectSql<T_L_OrderSignal>(null, "Account", "Type"), new { Account = account, Type = type }).ToList();
            result.strong(entitys);

            return result;
        }
        /// <summary>
        /// Looks up one signal order by order ID and ticket;
        /// OrderSignalId and Ticket are the where fields. The ticket is also sent
        /// as the string ID: ticket 1024 gives ID "1024", OrderSignalId orderId, Ticket 1024 and
        /// ZTai true. No row gives Err_NotExistObject, and several
        /// rows make QuerySingleOrDefault throw to the caller.
        /// </summary>
        public virtual Result<T_L_OrderSignal> GetTradeOrder_Signal(string orderId, int ticket)
        {
            Result<T_L_OrderSignal> result = new Result<T_L_OrderSignal>();

            T_L_OrderSignal entity = null;
            using (var db_c = CreateConnection(Database._bind))
                entity = db_c.QuerySingleOrDefault<T_L_OrderSignal>(GetSelectSql<T_L_OrderSignal>(null, nameof(T_L_OrderSignal.OrderSignalId), nameof(T_L_OrderSignal.Ticket)), new { ID = ticket.ToString(), OrderSignalId = orderId, Ticket = ticket, ZTai = true });

            if (entity == null)
            {
                result.fail(Lang.Err_NotExistObject.GetDescription());
                return result;
            }
            else
                result.strong(entity);

            return result;
        }
        /// <summary>
        /// Looks up one signal order by account and ticket.
        /// </summary>
        public virtual Result<T_L_OrderSignal> GetTradeOrder_Signal(int account, int ticket)
        {
            Result<T_L_OrderSignal> result = new Result<T_L_OrderSignal>();

            T_L_OrderSignal entity = null;
            using (var db_c = CreateConnection(Database._bind))
                entity = db_c.QuerySingleOrDefault<T_L_OrderSignal>(GetSelectSql<T_L_OrderSignal>(null, nameof(T_L_OrderSignal.Account), nameof(T_L_OrderSignal.Ticket)), new { Account = account, Ticket = ticket });

            if (entity == null)
            {
                result.fail(Lang.Err_NotExistObject.GetDescription());
                return result;
            }
            else
                result.strong(entity);

            return result;
        }
        public virtual Result<object> AddTradeOrder_Signal(T_L_OrderSignal entity)
        {
            Result<object> result = new Result<object>();
            using var db_c = CreateConnection(Database._blwc);
            using var tasc = db_c.BeginTransaction();
            try
            {
                throw_if_non_write(result, db_c.Insert(entity, tasc));

                tasc.Commit();
            }
            catch (Exception ex)
            {
                tasc.Rollback();
                result.fail(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Writes the close of a signal order (sign only when given) and, when type_src is given,
        /// the source type of its follow orders, in one transaction. Data holds the count of
        /// signal rows written; no such order gives Err_NotExistObject.
        /// </summary>
        public virtual Result<int?> UpdateTradeOrder_Signal(string orderSignalId, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int? type_src)
        {
            Result<int?> result = new Result<int?>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    var count = db_c.Execute(GetUpdateSql<T_L_OrderSignal>("ClosePrice,CloseTime,CloseT,Type,Commission,Swap,Profit,ExTime" + (sign == null ? "" : ",Sign")), new { OrderSignalId = orderSignalId, ClosePrice = closePrice, CloseTime = closeTime, CloseT = closeT, Type = type, Commission = commission, Swap = swap, Profit = profit, Sign = sign, ExTime = exTime }, tasc);
                    throw_if_non_write(result, count);
                    if (type_src != null)
                        throw_if_non_write(result, db_c.Execute(GetUpdateSql<T_L_OrderFollow>(nameof(T_L_OrderFollow.TypeSrc), WhereField(nameof(T_L_OrderFollow.OrderSignalIdSrc))), new { OrderSignalIdSrc = orderSignalId, TypeSrc = type_src }, tasc));
                    tasc.Commit();
                    if (count == 0)
                        result.fail(Lang.Err_NotExistObject.GetDescription());
                    else
                        result.strong(count);
                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the follow orders of one account and order type.
        /// </summary>
        public virtual Result<List<T_L_OrderFollow>> GetTradeOrderList_Follow(int account, EnumTable.T_L_OrderCommon.Type type)
        {
            Result<List<T_L_OrderFollow>> result = new Result<List<T_L_OrderFollow>>();
            List<T_L_OrderFollow> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_OrderFollow>(GetSelectSql<T_L_OrderFollow>(null, nameof(T_L_OrderFollow.Account), nameof(T_L_OrderFollow.Type)), new { Account = account, Type = type }).ToList();
            result.strong(entitys);

            return result;
        }
        /// <summary>
        /// Returns the follow orders of one account that copy the signal ticket ticketSrc.
        /// </summary>
        public virtual Result<List<T_L_OrderFollow>> GetTradeOrderMatch_Follow(int account, int ticketSrc)
        {
            Result<List<T_L_OrderFollow>> result = new Result<List<T_L_OrderFollow>>();
            List<T_L_OrderFollow> entitys = null;
            using (var db_c = CreateConnection(Database._bind))
                entitys = db_c.Query<T_L_OrderFollow>(GetSelectSql<T_L_OrderFollow>(null, nameof(T_L_OrderFollow.Account), nameof(T_L_OrderFollow.TicketSrc)), new { Account = account, TicketSrc = ticketSrc }).ToList();
            result.strong(entitys);

            return result;
        }
        public virtual Result<object> AddTradeOrder_Follow(T_L_OrderFollow entity)
        {
            Result<object> result = new Result<object>();
            using var db_c = CreateConnection(Database._blwc);
            using var tasc = db_c.BeginTransaction();
            try
            {
                throw_if_non_write(result, db_c.Insert(entity, tasc));

                tasc.Commit();
            }
            catch (Exception ex)
            {
                tasc.Rollback();
                result.fail(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Writes the open of a follow order.
        /// </summary>
        public virtual Result<int?> UpdateTradeOrder_Follow(string orderFollowId, int ticket, decimal openPrice, DateTime openTime, long openT, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src)
        {
            return UpdateTradeOrder_Follow("Ticket,OpenPrice,OpenTime,OpenT", new DynamicParameters(new { Ticket = ticket, OpenPrice = openPrice, OpenTime = openTime, OpenT = openT }), orderFollowId, commission, swap, profit, sign, exTime, exStatus, type_src, exStatus_src);
        }
        /// <summary>
        /// Writes the close of a follow order.
        /// </summary>
        public virtual Result<int?> UpdateTradeOrder_Follow(string orderFollowId, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src)
        {
            return UpdateTradeOrder_Follow("ClosePrice,CloseTime,CloseT,Type", new DynamicParameters(new { ClosePrice = closePrice, CloseTime = closeTime, CloseT = closeT, Type = type }), orderFollowId, commission, swap, profit, sign, exTime, exStatus, type_src, exStatus_src);
        }
        /// <summary>
        /// Writes the open and the close of a follow order at once.
        /// </summary>
        public virtual Result<int?> UpdateTradeOrder_Follow(string orderFollowId, int ticket, decimal openPrice, DateTime openTime, long openT, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src)
        {
            return UpdateTradeOrder_Follow("Ticket,OpenPrice,OpenTime,OpenT,ClosePrice,CloseTime,CloseT,Type", new DynamicParameters(new { Ticket = ticket, OpenPrice = openPrice, OpenTime = openTime, OpenT = openT, ClosePrice = closePrice, CloseTime = closeTime, CloseT = closeT, Type = type }), orderFollowId, commission, swap, profit, sign, exTime, exStatus, type_src, exStatus_src);
        }
        /// <summary>
        /// The common part of the three follow updates: fields and args carry the open and / or
        /// close values; sign, type_src and exStatus_src are written only when given. Data holds
        /// the count of rows written; no such order gives Err_NotExistObject.
        /// </summary>
        private Result<int?> UpdateTradeOrder_Follow(string fields, DynamicParameters args, string orderFollowId, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src)
        {
            Result<int?> result = new Result<int?>();
            args.AddDynamicParams(new { OrderFollowId = orderFollowId, Commission = commission, Swap = swap, Profit = profit, Sign = sign, ExTime = exTime, ExStatus = exStatus, TypeSrc = type_src, ExStatusSrc = exStatus_src });
            fields += ",Commission,Swap,Profit,ExTime,ExStatus" + (sign == null ? "" : ",Sign") + (type_src == null ? "" : ",TypeSrc") + (exStatus_src == null ? "" : ",ExStatusSrc");
            int count;
            using (var db_c = CreateConnection(Database._bind))
                count = db_c.Execute(GetUpdateSql<T_L_OrderFollow>(fields), args);
            throw_if_non_write(result, count);
            if (count == 0)
                result.fail(Lang.Err_NotExistObject.GetDescription());
            else
                result.strong(count);
            return result;
        }
        /// <summary>
        /// Deletes the closed signal and follow orders whose close time is before delTime, in one
        /// transaction.
        /// </summary>
        public virtual Result<object> ClearTradeOrder(DateTime delTime)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    throw_if_non_write(result, db_c.Execute("DELETE FROM T_L_OrderSignal WHERE Type = @Type AND CloseTime < @DelTime", new { Type = EnumTable.T_L_OrderCommon.Type.CLOSE, DelTime = delTime }, tasc));
                    throw_if_non_write(result, db_c.Execute("DELETE FROM T_L_OrderFollow WHERE Type = @Type AND CloseTime < @DelTime", new { Type = EnumTable.T_L_OrderCommon.Type.CLOSE, DelTime = delTime }, tasc));
                    tasc.Commit();
                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }
        #endregion

        #region 系统设置

        /// <summary>
        /// The value stored under key in T_L_Dictionary; no such key gives Err_NotExistObject.
        /// </summary>
        public virtual Result<string> GetSysSetting(string key)
        {
            Result<string> result = new Result<string>();

            T_L_Dictionary entity = null;
            using (var db_c = CreateConnection(Database._bind))
                entity = db_c.QuerySingleOrDefault<T_L_Dictionary>(GetSelectSql<T_L_Dictionary>(null, nameof(T_L_Dictionary.Key)), new { Key = key });

            if (entity == null)
            {
                result.fail(Lang.Err_NotExistObject.GetDescription());
                return result;
            }
            else
                result.strong(entity.Value);
            return result;
        }

        /// <summary>
        /// Stores value under key: the stored row's value is replaced, or a new row is added.
        /// </summary>
        public virtual Result<object> UpdateSysSetting(string key, string value)
        {
            Result<object> result = new Result<object>();
            using (var db_c = CreateConnection(Database._blwc))
            {
                using var tasc = db_c.BeginTransaction();
                try
                {
                    var count = db_c.Execute(GetUpdateSql<T_L_Dictionary>(nameof(T_L_Dictionary.Value), WhereField(nameof(T_L_Dictionary.Key))), new { Key = key, Value = value }, tasc);
                    throw_if_non_write(result, count);
                    if (count == 0)
                        throw_if_non_write(result, db_c.Insert(new T_L_Dictionary { Key = key, Value = value, CreateTime = DateTime.Now }, tasc));
                    tasc.Commit();
                }
                catch (Exception ex)
                {
                    if (tasc != null) tasc.Rollback();
                    result.fail(ex.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Lets go of the database: the pooled connections close, so the file is free.
        /// </summary>
        public virtual Result<Object> Close()
        {
            Result<object> result = new Result<object>();
            ClearPool();
            result.strong(null);
            return result;
        }
        #endregion
    }
}
