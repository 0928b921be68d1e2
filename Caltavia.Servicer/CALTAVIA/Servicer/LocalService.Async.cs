/*
 * The ...Async members of ILocalService: each runs its synchronous namesake off the caller's
 * thread, on a pool thread, or on a thread of its own when useManualThread is set. The ...D
 * methods that LocalService.Wrappers.cs's wrappers await are the same calls under the wrappers' names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using CALTAVIA.Entity;
using EnumTable = System.EnumData_.Table;

namespace CALTAVIA.Servicer
{
    public partial class LocalService
    {
        #region 线程

        /// <summary>
        /// Runs call on a pool thread, or on a new background thread when useManualThread is set;
        /// an exception of call faults the task.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Task<TResult> RunAsync<TResult>(Func<TResult> call, bool useManualThread)
        {
            // With useManualThread false, Task.Run queues call on the thread pool. The value call
            // returns becomes the task's result, and an exception it throws faults the task, so
            // awaiting the task rethrows that exception.
            if (!useManualThread)
                return Task.Run(call);
            // RunContinuationsAsynchronously makes code awaiting tcs.Task run as scheduled work
            // instead of inline inside SetResult or SetException. Without it, the manual thread
            // could go on to run the awaiting caller's code instead of finishing after call.
            var tcs = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Each call with useManualThread set creates and starts its own thread, which ends
            // once call returns or throws; nothing is pooled or reused. IsBackground keeps these
            // threads from holding the process open at shutdown, and all of them share the name
            // LocalService.
            var thr = new Thread(() =>
            {
                // Exactly one of SetResult or SetException runs for each call. Without the catch,
                // an exception thrown by call on this thread would be unhandled and end the
                // process instead of faulting the returned task.
                try { tcs.SetResult(call()); }
                catch (Exception ex) { tcs.SetException(ex); }
            }) { IsBackground = true, Name = nameof(LocalService) };
            // The thread is started before the task is returned, so the caller gets a task that
            // may still be running and completes only when the thread sets its outcome.
            thr.Start();
            // Returned at once, without waiting; the task stays incomplete until the thread
            // reaches SetResult or SetException.
            return tcs.Task;
        }

        #endregion

        #region 异步

        /// <summary>
        /// Every ...Async member follows this shape: a lambda captures the arguments and calls the
        /// synchronous namesake, and RunAsync decides where it runs. The members are virtual, so a
        /// subclass may replace any one of them.
        /// </summary>
        public virtual Task<Result<string>> GetSysSettingAsync(string key, bool useManualThread) => RunAsync(() => GetSysSetting(key), useManualThread);
        public virtual Task<Result<object>> UpdateSysSettingAsync(string key, string value, bool useManualThread) => RunAsync(() => UpdateSysSetting(key, value), useManualThread);
        public virtual Task<Result<T_L_TradeAccount>> GetTradeAccountAsync(string id, bool useManualThread) => RunAsync(() => GetTradeAccount(id), useManualThread);
        /// <summary>
        /// This overload and the next share a name; the first filters by account type, and the
        /// second, with only useManualThread, lists without a filter.
        /// </summary>
        public virtual Task<Result<List<T_L_TradeAccount>>> GetTradeAccountListAsync(EnumTable.T_L_TradeAccount.Type type, bool useManualThread) => RunAsync(() => GetTradeAccountList(type), useManualThread);
        public virtual Task<Result<List<T_L_TradeAccount>>> GetTradeAccountListAsync(bool useManualThread) => RunAsync(() => GetTradeAccountList(), useManualThread);
        public virtual Task<Result<List<T_L_TradeAccountRisk>>> GetTradeAccountRiskListAsync(bool useManualThread) => RunAsync(() => GetTradeAccountRiskList(), useManualThread);
        /// <summary>
        /// The account is passed as an int here, while GetTradeAccountAsync takes a string id.
        /// </summary>
        public virtual Task<Result<T_L_TradeAccountRisk>> GetTradeAccountRiskAsync(int account, bool useManualThread) => RunAsync(() => GetTradeAccountRisk(account), useManualThread);
        public virtual Task<Result<List<T_L_TradeAccountSymbol>>> GetTradeAccountSymbolListAsync(bool useManualThread) => RunAsync(() => GetTradeAccountSymbolList(), useManualThread);
        /// <summary>
        /// The string accountId overload below resolves apart from this one by parameter type, so
        /// passing an enum value selects this filter by type.
        /// </summary>
        public virtual Task<Result<List<T_L_TradeAccountSymbol>>> GetTradeAccountSymbolListAsync(EnumTable.T_L_TradeAccount.Type type, bool useManualThread) => RunAsync(() => GetTradeAccountSymbolList(type), useManualThread);
        public virtual Task<Result<List<T_L_TradeAccountSymbol>>> GetTradeAccountSymbolListAsync(string accountId, bool useManualThread) => RunAsync(() => GetTradeAccountSymbolList(accountId), useManualThread);
        /// <summary>
        /// The entity reaches AddTradeAccount as the same object, not a copy. A change the caller
        /// makes to it before the task finishes can show up in what is written.
        /// </summary>
        public virtual Task<Result<object>> AddTradeAccountAsync(T_L_TradeAccount entity, bool useManualThread) => RunAsync(() => AddTradeAccount(entity), useManualThread);
        /// <summary>
        /// The account, its risk row and its symbol list are handed together to one synchronous
        /// call, which runs on the chosen thread once RunAsync starts it.
        /// </summary>
        public virtual Task<Result<object>> AddTradeAccountWithExSymbolsAsync(T_L_TradeAccount entity, T_L_TradeAccountRisk entity_risk, List<T_L_TradeAccountSymbol> entity_symbls, bool useManualThread) => RunAsync(() => AddTradeAccountWithExSymbols(entity, entity_risk, entity_symbls), useManualThread);
        /// <summary>
        /// Unlike the other deletes here, this one yields a list of T_L_TradeAccountBind rows from
        /// DelTradeAccount instead of Result&lt;object&gt;.
        /// </summary>
        public virtual Task<Result<List<T_L_TradeAccountBind>>> DelTradeAccountAsync(string id, EnumTable.T_L_TradeAccount.Type type, bool useManualThread) => RunAsync(() => DelTradeAccount(id, type), useManualThread);
        /// <summary>
        /// Three UpdateTradeAccountRiskAsync overloads follow. This one passes the limits and their
        /// update time, the next adds a riskStatus, and the third passes the status, type, time and
        /// snapshot values instead of a limit update time.
        /// </summary>
        public virtual Task<Result<object>> UpdateTradeAccountRiskAsync(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime, bool useManualThread) => RunAsync(() => UpdateTradeAccountRisk(account, limitTakeProfit, limitStopLoss, limitMarginLevel, limitUpdateTime), useManualThread);
        public virtual Task<Result<object>> UpdateTradeAccountRiskAsync(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime, EnumTable.T_L_TradeAccountRisk.RiskStatus riskStatus, bool useManualThread) => RunAsync(() => UpdateTradeAccountRisk(account, limitTakeProfit, limitStopLoss, limitMarginLevel, limitUpdateTime, riskStatus), useManualThread);
        /// <summary>
        /// Parameters pass through in the same order, so snap_Value, snap_Remark and the three
        /// snap_Limit values must be supplied in the order UpdateTradeAccountRisk declares them.
        /// </summary>
        public virtual Task<Result<object>> UpdateTradeAccountRiskAsync(int account, EnumTable.T_L_TradeAccountRisk.RiskStatus riskStatus, EnumTable.T_L_TradeAccountRisk.RiskType riskType, DateTime riskTime, decimal snap_Value, string snap_Remark, decimal snap_LimitTakeProfit, decimal snap_LimitStopLoss, decimal snap_LimitMarginLevel, bool useManualThread) => RunAsync(() => UpdateTradeAccountRisk(account, riskStatus, riskType, riskTime, snap_Value, snap_Remark, snap_LimitTakeProfit, snap_LimitStopLoss, snap_LimitMarginLevel), useManualThread);
        public virtual Task<Result<object>> UpdateTradeAccountPwdAsync(string id, string pwd, bool useManualThread) => RunAsync(() => UpdateTradeAccountPwd(id, pwd), useManualThread);
        public virtual Task<Result<object>> ExTradeAccountSymbolsAsync(string id, List<T_L_TradeAccountSymbol> entity_symbls, bool useManualThread) => RunAsync(() => ExTradeAccountSymbols(id, entity_symbls), useManualThread);
        public virtual Task<Result<object>> ExTradeAccountPwdWithExSymbolsAsync(string id, string pwd, List<T_L_TradeAccountSymbol> entity_symbls, bool useManualThread) => RunAsync(() => ExTradeAccountPwdWithExSymbols(id, pwd, entity_symbls), useManualThread);
        /// <summary>
        /// The two UpdateTradeAccountStatusAsync overloads differ only by the equity and balance
        /// decimals, which the second forwards as well.
        /// </summary>
        public virtual Task<Result<object>> UpdateTradeAccountStatusAsync(string accountId, EnumTable.T_L_TradeAccount.InnerStatus status, string remark, DateTime updateTime, bool useManualThread) => RunAsync(() => UpdateTradeAccountStatus(accountId, status, remark, updateTime), useManualThread);
        public virtual Task<Result<object>> UpdateTradeAccountStatusAsync(string accountId, EnumTable.T_L_TradeAccount.InnerStatus status, string remark, decimal equity, decimal balance, DateTime updateTime, bool useManualThread) => RunAsync(() => UpdateTradeAccountStatus(accountId, status, remark, equity, balance, updateTime), useManualThread);
        public virtual Task<Result<List<T_L_TradeAccountBind>>> GetTradeAccountBindListAsync(bool useManualThread) => RunAsync(() => GetTradeAccountBindList(), useManualThread);
        /// <summary>
        /// Takes an accountId string and a type. The ...ByAccountAsync member below takes the int
        /// account number instead.
        /// </summary>
        public virtual Task<Result<List<T_L_TradeAccountBind>>> GetTradeAccountBindListAsync(string accountId, EnumTable.T_L_TradeAccount.Type type, bool useManualThread) => RunAsync(() => GetTradeAccountBindList(accountId, type), useManualThread);
        public virtual Task<Result<List<T_L_TradeAccountBind>>> GetTradeAccountBindListByAccountAsync(int account, EnumTable.T_L_TradeAccount.Type type, bool useManualThread) => RunAsync(() => GetTradeAccountBindListByAccount(account, type), useManualThread);
        public virtual Task<Result<List<T_L_TradeAccountBindSyb>>> GetTradeAccountBindSymbolAllListAsync(string accountId, EnumTable.T_L_TradeAccount.Type type, bool useManualThread) => RunAsync(() => GetTradeAccountBindSymbolAllList(accountId, type), useManualThread);
        public virtual Task<Result<List<T_L_TradeAccountBindSyb>>> GetTradeAccountBindSymbolListAsync(string tradeAccountBindId, bool useManualThread) => RunAsync(() => GetTradeAccountBindSymbolList(tradeAccountBindId), useManualThread);
        public virtual Task<Result<object>> ExTradeAccountBindAsync(string id_follow, List<T_L_TradeAccountBind> newAccountBindSignals, List<T_L_TradeAccountBindSyb> newAccountBindSignalsSymbols, bool useManualThread) => RunAsync(() => ExTradeAccountBind(id_follow, newAccountBindSignals, newAccountBindSignalsSymbols), useManualThread);
        /// <summary>
        /// GenTradeAccountFp takes no arguments, so only useManualThread decides where it runs.
        /// </summary>
        public virtual Task<Result<string>> GenTradeAccountFpAsync(bool useManualThread) => RunAsync(() => GenTradeAccountFp(), useManualThread);
        public virtual Task<Result<int>> GetTradeOrderCountAsync(EnumTable.T_L_TradeAccount.Type type, bool useManualThread) => RunAsync(() => GetTradeOrderCount(type), useManualThread);
        public virtual Task<Result<List<T_L_OrderSignal>>> GetTradeOrderList_SignalAsync(int account, EnumTable.T_L_OrderCommon.Type type, bool useManualThread) => RunAsync(() => GetTradeOrderList_Signal(account, type), useManualThread);
        /// <summary>
        /// This overload takes a string orderId and a ticket, while the next takes an int account
        /// and a ticket. A call with two ints always resolves to the second.
        /// </summary>
        public virtual Task<Result<T_L_OrderSignal>> GetTradeOrder_SignalAsync(string orderId, int ticket, bool useManualThread) => RunAsync(() => GetTradeOrder_Signal(orderId, ticket), useManualThread);
        public virtual Task<Result<T_L_OrderSignal>> GetTradeOrder_SignalAsync(int account, int ticket, bool useManualThread) => RunAsync(() => GetTradeOrder_Signal(account, ticket), useManualThread);
        public virtual Task<Result<object>> AddTradeOrder_SignalAsync(T_L_OrderSignal entity, bool useManualThread) => RunAsync(() => AddTradeOrder_Signal(entity), useManualThread);
        /// <summary>
        /// The synchronous method returns Result&lt;int?&gt;; the task carries that result
        /// unchanged. The nullable sign and type_src are forwarded as given, null included.
        /// </summary>
        public virtual Task<Result<int?>> UpdateTradeOrder_SignalAsync(string orderSignalId, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int? type_src, bool useManualThread) => RunAsync(() => UpdateTradeOrder_Signal(orderSignalId, closePrice, closeTime, closeT, type, commission, swap, profit, sign, exTime, type_src), useManualThread);
        public virtual Task<Result<List<T_L_OrderFollow>>> GetTradeOrderList_FollowAsync(int account, EnumTable.T_L_OrderCommon.Type type, bool useManualThread) => RunAsync(() => GetTradeOrderList_Follow(account, type), useManualThread);
        public virtual Task<Result<List<T_L_OrderFollow>>> GetTradeOrderMatch_FollowAsync(int account, int ticketSrc, bool useManualThread) => RunAsync(() => GetTradeOrderMatch_Follow(account, ticketSrc), useManualThread);
        public virtual Task<Result<object>> AddTradeOrder_FollowAsync(T_L_OrderFollow entity, bool useManualThread) => RunAsync(() => AddTradeOrder_Follow(entity), useManualThread);
        /// <summary>
        /// Three UpdateTradeOrder_FollowAsync overloads follow. This one passes ticket and open
        /// values, the next passes close values and a type, and the third passes both. They resolve
        /// by parameter types in position: an int then decimal after orderFollowId selects this
        /// one, and a decimal first selects the next.
        /// </summary>
        public virtual Task<Result<int?>> UpdateTradeOrder_FollowAsync(string orderFollowId, int ticket, decimal openPrice, DateTime openTime, long openT, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src, bool useManualThread) => RunAsync(() => UpdateTradeOrder_Follow(orderFollowId, ticket, openPrice, openTime, openT, commission, swap, profit, sign, exTime, exStatus, type_src, exStatus_src), useManualThread);
        public virtual Task<Result<int?>> UpdateTradeOrder_FollowAsync(string orderFollowId, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src, bool useManualThread) => RunAsync(() => UpdateTradeOrder_Follow(orderFollowId, closePrice, closeTime, closeT, type, commission, swap, profit, sign, exTime, exStatus, type_src, exStatus_src), useManualThread);
        public virtual Task<Result<int?>> UpdateTradeOrder_FollowAsync(string orderFollowId, int ticket, decimal openPrice, DateTime openTime, long openT, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src, bool useManualThread) => RunAsync(() => UpdateTradeOrder_Follow(orderFollowId, ticket, openPrice, openTime, openT, closePrice, closeTime, closeT, type, commission, swap, profit, sign, exTime, exStatus, type_src, exStatus_src), useManualThread);
        /// <summary>
        /// Every order operation in this group runs through RunAsync like the others, so
        /// ClearTradeOrder with delTime runs on a pool thread or a dedicated thread.
        /// </summary>
        public virtual Task<Result<object>> ClearTradeOrderAsync(DateTime delTime, bool useManualThread) => RunAsync(() => ClearTradeOrder(delTime), useManualThread);
        public virtual Task<Result<List<T_L_Platform>>> GetPlatformListAsync(bool useManualThread) => RunAsync(() => GetPlatformList(), useManualThread);
        public virtual Task<Result<T_L_Platform>> GetPlatformAsync(string id, bool useManualThread) => RunAsync(() => GetPlatform(id), useManualThread);
        public virtual Task<Result<object>> AddPlatformAsync(T_L_Platform entity, bool useManualThread) => RunAsync(() => AddPlatform(entity), useManualThread);
        public virtual Task<Result<object>> UpdatePlatformAsync(T_L_Platform entity, bool useManualThread) => RunAsync(() => UpdatePlatform(entity), useManualThread);
        public virtual Task<Result<object>> DelPlatformAsync(string id, bool useManualThread) => RunAsync(() => DelPlatform(id), useManualThread);
        public virtual Task<Result<List<T_L_PlatServer>>> GetPlatServerListAsync(bool useManualThread) => RunAsync(() => GetPlatServerList(), useManualThread);
        /// <summary>
        /// The platformId overload returns only the servers of that platform; the one above has no
        /// filter.
        /// </summary>
        public virtual Task<Result<List<T_L_PlatServer>>> GetPlatServerListAsync(string platformId, bool useManualThread) => RunAsync(() => GetPlatServerList(platformId), useManualThread);
        public virtual Task<Result<T_L_PlatServer>> GetPlatServerAsync(string id, bool useManualThread) => RunAsync(() => GetPlatServer(id), useManualThread);
        public virtual Task<Result<object>> DelPlatServerAsync(string id, bool useManualThread) => RunAsync(() => DelPlatServer(id), useManualThread);
        /// <summary>
        /// The server list and the detail list are forwarded together as one
        /// ImportPlatServerPartial call.
        /// </summary>
        public virtual Task<Result<object>> ImportPlatServerPartialAsync(string platformId, List<T_L_PlatServer> serverList, List<T_L_PlatSerDetail> serverDetailList, bool useManualThread) => RunAsync(() => ImportPlatServerPartial(platformId, serverList, serverDetailList), useManualThread);
        public virtual Task<Result<List<T_L_PlatSerDetail>>> GetPlatSerDetailListAsync(string serverId, bool useManualThread) => RunAsync(() => GetPlatSerDetailList(serverId), useManualThread);

        #endregion

        #region LocalService.Wrappers 的 D 方法

        /// <summary>
        /// Locates the signal order (the link of its follow orders) by order ID and ticket.
        /// </summary>
        private Task<Result<T_L_OrderSignal>> OrderFollowRelationAddD(string orderId, int ticket, bool useManualThread) => GetTradeOrder_SignalAsync(orderId, ticket, useManualThread);

        /// <summary>
        /// Locates the signal order by account and ticket.
        /// </summary>
        private Task<Result<T_L_OrderSignal>> OrderFollowRelationUpdateD(int account, int ticket, bool useManualThread) => GetTradeOrder_SignalAsync(account, ticket, useManualThread);

        /// <summary>
        /// Each ...D method returns the task of its ...Async counterpart unchanged, adding no work
        /// of its own. This one forwards to ImportPlatServerPartialAsync.
        /// </summary>
        private Task<Result<object>> DataSourceAddD(string platformId, List<T_L_PlatServer> serverList, List<T_L_PlatSerDetail> serverDetailList, bool useManualThread) => ImportPlatServerPartialAsync(platformId, serverList, serverDetailList, useManualThread);

        /// <summary>
        /// Forwards to AddPlatformAsync with the same entity and thread choice.
        /// </summary>
        private Task<Result<object>> PlatformAddD(T_L_Platform entity, bool useManualThread) => AddPlatformAsync(entity, useManualThread);

        /// <summary>
        /// Forwards the key and value to UpdateSysSettingAsync.
        /// </summary>
        private Task<Result<object>> SetConfigAddD(string key, string value, bool useManualThread) => UpdateSysSettingAsync(key, value, useManualThread);

        /// <summary>
        /// Forwards id and pwd to UpdateTradeAccountPwdAsync.
        /// </summary>
        private Task<Result<object>> IDMappingAddD(string id, string pwd, bool useManualThread) => UpdateTradeAccountPwdAsync(id, pwd, useManualThread);

        /// <summary>
        /// Picks the UpdateTradeAccountRiskAsync overload that takes only the limits and their
        /// update time.
        /// </summary>
        private Task<Result<object>> RiskRecordAddD(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime, bool useManualThread) => UpdateTradeAccountRiskAsync(account, limitTakeProfit, limitStopLoss, limitMarginLevel, limitUpdateTime, useManualThread);

        /// <summary>
        /// Picks the overload that also writes riskStatus alongside the limits.
        /// </summary>
        private Task<Result<object>> RiskSaleRecordAddD(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime, EnumTable.T_L_TradeAccountRisk.RiskStatus riskStatus, bool useManualThread) => UpdateTradeAccountRiskAsync(account, limitTakeProfit, limitStopLoss, limitMarginLevel, limitUpdateTime, riskStatus, useManualThread);

        /// <summary>
        /// Picks the overload that takes the risk status, type, time and snapshot values.
        /// </summary>
        private Task<Result<object>> RiskRecordTriggerAddD(int account, EnumTable.T_L_TradeAccountRisk.RiskStatus riskStatus, EnumTable.T_L_TradeAccountRisk.RiskType riskType, DateTime riskTime, decimal snap_Value, string snap_Remark, decimal snap_LimitTakeProfit, decimal snap_LimitStopLoss, decimal snap_LimitMarginLevel, bool useManualThread) => UpdateTradeAccountRiskAsync(account, riskStatus, riskType, riskTime, snap_Value, snap_Remark, snap_LimitTakeProfit, snap_LimitStopLoss, snap_LimitMarginLevel, useManualThread);

        /// <summary>
        /// Picks the UpdateTradeAccountStatusAsync overload without equity and balance.
        /// </summary>
        private Task<Result<object>> AccountInsertAndUpdateD(string accountId, EnumTable.T_L_TradeAccount.InnerStatus status, string remark, DateTime updateTime, bool useManualThread) => UpdateTradeAccountStatusAsync(accountId, status, remark, updateTime, useManualThread);

        /// <summary>
        /// Picks the overload that also forwards equity and balance.
        /// </summary>
        private Task<Result<object>> AccountResultInsertAndUpdateD(string accountId, EnumTable.T_L_TradeAccount.InnerStatus status, string remark, decimal equity, decimal balance, DateTime updateTime, bool useManualThread) => UpdateTradeAccountStatusAsync(accountId, status, remark, equity, balance, updateTime, useManualThread);

        #endregion
    }
}
