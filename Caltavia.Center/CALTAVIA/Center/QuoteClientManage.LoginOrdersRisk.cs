/*
 * The members of QuoteClientManage that the account start, pause and copy paths call.
 * ExecLoginAsync logs an account in on its platform's servers, fastest first, telling each step
 * (login pending, opening notice, connecting, logged in, connected, or the failure), and registers
 * the pending login and then the live connection, with its order handlers, in clientMap.
 * quoteReal_logout_async logs a connection (live or pending) out and stores the pause. Each order
 * event is first recorded in clientMap's group (OnOrderUpdated_Group): a signal account's orders are
 * stored, an open starts one comparison (HandleSignalAsync), and a close brings the followers in
 * line before OnOrderUpdated starts the follower risk check. CompareAllFixedOrder_Follow_withSymbol_act
 * opens on each bound follower the copies of a symbol's signal orders it lacks and closes the copies
 * whose signal order has closed; CheckFollowerRiskAsync checks each bound follower's equity against
 * its risk limits.
 */
using System.Runtime.CompilerServices;
using CALTAVIA.Buffer.Cache;
using CALTAVIA.Common;
using CALTAVIA.Common.Extension;
using CALTAVIA.Entity;
using CALTAVIA.Infrastructure.Core;
using TradingAPI.MT4Server;
using static System.EnumData_.Free;
using EnumTable = System.EnumData_.Table;
using InnerStatus = System.EnumData_.Table.T_L_TradeAccount.InnerStatus;
using AccountType = System.EnumData_.Table.T_L_TradeAccount.Type;
using OrderType = System.EnumData_.Table.T_L_OrderCommon.Type;
using FollowType = System.EnumData_.Table.T_L_TradeAccountBindSyb.FollowType;

namespace CALTAVIA.Center
{
    public partial class QuoteClientManage
    {
        #region 登入 / 登出
        /// <summary>
        /// 登入帐号：成功时 data 为连线；已登录时为 C_ACCOUNT_LOGIN_EXISTING
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static async Task<Result<object>> ExecLoginAsync(T_L_TradeAccount accountEn,
            Action<(EnumTable.T_L_TradeAccount.InnerStatus innerStatus, string progressMsg)> progressNotice,
            Action<(int token, int loop_max)>? loginLoopStart)
        {
            // Type and account form the lock key, so the same account number logs in separately as
            // a signal and as a follower, while two starts of one account and type run one after
            // the other.
            int account = accountEn.Account, type = accountEn.Type;
            // One start of an account at a time: a second one waits, then finds it logged in.
            return await accountLocker.LockAsync($"{type}:{account}", async () =>
            {
                // Only a connected live entry of the same type counts as logged in. It is returned
                // as data with C_ACCOUNT_LOGIN_EXISTING, and this return leaves any pending entry
                // alone.
                if (clientMap.TryGet(account, out var live) && live.__Type == type && QcOpHelper.CheckConnected(live))
                {
                    // Told, but not stored over the later status the connection already has.
                    progressNotice((InnerStatus.Logedin, $"帐号[{account}]已登录"));
                    return new Result<object>($"帐号[{account}]已登录", ResultCode.C_ACCOUNT_LOGIN_EXISTING, live);
                }

                // Every failure after the pending notice goes through this local function. It
                // clears the pending login, tells the given status and returns the message and
                // code with no data.
                Result<object> Failed(InnerStatus status, ResultCode code, string? reason)
                {
                    clientMap.DeletePending(account, type);
                    var msg = $"帐号[{account}]登录失败：{reason}";
                    progressNotice((status, msg));
                    return new Result<object>(msg, code);
                }

                /*登记登录中(由外层回调)*/
                progressNotice((InnerStatus.Opened_Login_Pendding, $"帐号[{account}]登录中..."));
                // qc is declared outside the try so the catch can detach and disconnect a
                // connection that was already made when a later step throws.
                QuoteClientReal? qc = null;
                try
                {
                    // The platform's server details are mapped and sorted by Delay ascending, so
                    // the lowest-delay server is tried first. An unsuccessful search gives null
                    // data and falls into the empty case.
                    var servers = await ServiceCacheHelper.Search_ServerAsync(accountEn.PlatServerId, false);
                    var serverList = (servers.data ?? new List<T_L_PlatSerDetail>()).Select(c => c.ToServerDetail()).OrderBy(c => c.Delay).ToList();//按延迟排序
                    if (serverList.Count == 0)
                        return Failed(InnerStatus.ServerInvalid, ResultCode.ServerConfigEmpty, "没有配置服务器");
                    // The password is decrypted before any server is contacted, so a bad stored
                    // password ends the login with PwdInvalid without a connection attempt.
                    var pwd = PlatAccountHelper.Decrypt_AccountPwd(accountEn.TradePwd);
                    if (!pwd.isSuccess)
                        return Failed(InnerStatus.PwdInvalid, ResultCode.C_PASSWORD_ERROR, "密码无法解密");

                    progressNotice((InnerStatus.Opened_Notice, $"帐号[{account}]开启：{serverList.Count}个服务器"));
                    // Each server's failure is collected here by the failure callback, and the
                    // list is read only after the whole loop to choose the reported reason.
                    var errors = new List<Exception>();
                    // The blocking login runs on the thread pool. The connecting callback reports
                    // only while the account still has a live or pending entry, and its server
                    // index is 1-based: index 2 of 3 names serverList[1].
                    var login = await Task.Run(() => PlatAccountHelper.TestLoginAccount_ServerInner(account, pwd.data, serverList, clientMap.Pending_login_TK_SYS_LOOP_MAX,
                        s => { if (clientMap.GetMapOrPending(account, type) != null) progressNotice((InnerStatus.Connecting, $"帐号[{account}]连接第[{s.sIndex}/{s.serverCount}]个服务器 {serverList[s.sIndex - 1].ServerName}")); },//暂停了的不再告知
                        null,
                        f => { errors.Add(f.exception); return false; }));//失败不留: 第一项即成功的连线
                    if (!login.isOK)
                    {
                        // The server's refusal (password or account) comes before an unreachable server.
                        var refused = errors.OfType<ServerException>().FirstOrDefault();
                        // Any ServerException makes the failure a password error with that
                        // exception's message. Otherwise the last collected error's message is
                        // used, and that message is null when none was collected.
                        return refused != null
                            ? Failed(InnerStatus.PwdInvalid, ResultCode.C_PASSWORD_ERROR, refused.Message)
                            : Failed(InnerStatus.ServerInvalid, ResultCode.C_ACCOUNT_CONNECT_ERROR, errors.LastOrDefault()?.Message);
                    }

                    qc = login.qc_result!;
                    // The account id and type are set before the connection is registered, because
                    // the type check at the start of this method and the order handlers read them
                    // from the connection.
                    qc.__AccountId = accountEn.TradeAccountId;
                    qc.__Type = type;

                    /*登录中 -> 连线*/
                    qc.OnOrderUpdate += OnOrderUpdated_Group;
                    qc.OnOrderUpdate += OnOrderUpdated;
                    // The live entry is stored before the pending one is deleted. When
                    // DeletePending returns false, the pending entry is already gone, as after
                    // quoteReal_logout_async removes it.
                    clientMap.AddOrSet(account, qc);
                    if (!clientMap.DeletePending(account, type))
                    {
                        // Paused while logging in: the pause has stored its status.
                        if (clientMap.TryGet(account, out var mine) && mine == qc)
                            clientMap.Delete(account);
                        // The map entry is removed only while it still holds this connection, so
                        // an entry stored by a later login stays. Logout then detaches both
                        // handlers and disconnects.
                        Logout(qc);
                        return new Result<object>($"帐号[{account}]登录中已暂停", ResultCode.C_ACCOUNT_STATUS_PAUSE);
                    }
                    // login.srvIndex indexes serverList directly, unlike the 1-based index of the
                    // connecting callback.
                    progressNotice((InnerStatus.Logedin, $"帐号[{account}]已登录 {serverList[login.srvIndex].ServerName}，余额{qc.Account.Balance}，净值{qc.Account.Equity}"));

                    // A signal account's bindings come from the cache helper, and a follower's
                    // come from the local service queried as Follow. Any binding found gives
                    // ConnectedWithTraging; none, or a failed query, gives ConnectedButNoTrade.
                    var binds = type == (int)AccountType.Signal
                        ? await ServiceCacheHelper.Search_AccountBindsAsync(accountEn.TradeAccountId, false)
                        : await localService.GetTradeAccountBindListAsync(accountEn.TradeAccountId, AccountType.Follow, false);
                    var bound = binds.isSuccess && binds.data?.Count > 0;
                    var msg = $"帐号[{account}]已连接{(bound ? "" : "，没有绑定")}";
                    progressNotice((bound ? InnerStatus.ConnectedWithTraging : InnerStatus.ConnectedButNoTrade, msg));
                    AccountStart_global_temp?.Invoke((msg, (AccountType)type, LoginExeType.Start));
                    // On success the data is the live connection, which callers can use.
                    return new Result<object>(msg, ResultCode.C_SUCCESS, qc);
                }
                catch (Exception ex)
                {
                    // qc is set only after a successful login, so the catch cleans up a connection
                    // only when the exception came from a later step. As above, only an entry that
                    // is still this connection is deleted.
                    if (qc != null)
                    {
                        if (clientMap.TryGet(account, out var mine) && mine == qc)
                            clientMap.Delete(account);
                        Logout(qc);
                    }
                    // Failed also clears the pending login here, so an exception leaves neither a
                    // pending nor a live entry of this attempt.
                    return Failed(InnerStatus.ErrorAndStop, ResultCode.ServerError, ex.Message);
                }
            });
        }

        /// <summary>
        /// 登出(连线中或登录中)，存暂停状态；bySystem 为系统停止
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static async Task<Result<object>> quoteReal_logout_async(int account, int type, bool bySystem,
            Action<(EnumTable.T_L_TradeAccount.InnerStatus? innerStatus, string progressMsg)>? progressNotice)
        {
            // The live or pending connection is read before the pending entry is deleted. A login
            // still running then sees DeletePending return false and logs its own connection out.
            var qc = clientMap.GetMapOrPending(account, type);
            clientMap.DeletePending(account, type);
            // The live entry is deleted only when it is the connection found above, so a live
            // entry of another account type under the same number stays.
            if (qc != null && clientMap.TryGet(account, out var live) && live == qc)
                clientMap.Delete(account);
            // The disconnect runs on the thread pool. When only a pending entry existed, qc may be
            // null and nothing is logged out.
            if (qc != null)
                await Task.Run(() => Logout(qc));

            // A system stop stores STOPPED. A user pause stores the status that PauseAccount maps
            // to.
            var status = bySystem ? InnerStatus.STOPPED : LoginExeType.PauseAccount.TransInnerStatus();
            var msg = $"帐号[{account}]已{(bySystem ? "停止" : "暂停")}";
            // Without a connection, the account id is looked up by account number in the list of
            // this type. It stays null when no row matches.
            var accountId = qc?.__AccountId ?? (await localService.GetTradeAccountListAsync((AccountType)type, false)).data?.FirstOrDefault(c => c.Account == account)?.TradeAccountId;
            // A failed status store is only logged, and the method still returns C_SUCCESS and
            // sends both notices.
            var stored = await localService.UpdateTradeAccountStatusAsync(accountId, status, msg, DateTime.Now, false);
            if (!stored.isSuccess)
                LogTrace.Log($"{msg}: {stored.msg}");

            progressNotice?.Invoke((status, msg));
            AccountStart_global_temp?.Invoke((msg, (AccountType)type, LoginExeType.PauseAccount));
            return new Result<object>(msg, ResultCode.C_SUCCESS);
        }

        /// <summary>
        /// The two order handlers are detached first, and then the connection is closed.
        /// </summary>
        static void Logout(QuoteClientReal qc)
        {
            qc.OnOrderUpdate -= OnOrderUpdated_Group;
            qc.OnOrderUpdate -= OnOrderUpdated;
            QcOpHelper.Disconnect(qc);
        }
        #endregion

        #region 订单事件
        /// <summary>
        /// Every Op other than Op.Buy maps to SELL.
        /// </summary>
        static EnumTable.T_L_OrderCommon.Dire ToDire(Op op) => op == Op.Buy ? EnumTable.T_L_OrderCommon.Dire.BUY : EnumTable.T_L_OrderCommon.Dire.SELL;

        /// <summary>
        /// 订单事件(先于 OnOrderUpdated)：记入分组；信号帐号的单存库，开单交给绑定的跟随帐号，平单先让跟随帐号跟上
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnOrderUpdated_Group(object source, OrderUpdateEventArgs e)
        {
            QuoteClientReal sender = (QuoteClientReal)source;
            try
            {
                // The parsed comment says whether the order is a copy made by the program (status)
                // and which source ticket it names (ticket).
                var cmt = QcHelper.ParseComment(e.Order.Comment);
                // An existing record for this account and ticket is reused, and otherwise a new
                // one is made. Either way, its fields are rewritten from this event.
                var order = clientMap.GetOrderFromGroup(new GroupMap.QC_order(sender.__AccountUser, e.Ticket), out _) ?? new GroupMap.QC_order(sender.__AccountUser, e.Ticket);
                order.Symbol = e.Order.Symbol;
                order.Cmd = ToDire(e.Order.Type);
                order.OpenPrice = (decimal)e.Order.OpenPrice;
                // Every action except UA_CLOSE is recorded as OPEN, and a comment without a ticket
                // stores source_ticket 0.
                order.order_type = e.updateAction == UpdateAction.UA_CLOSE ? OrderType.CLOSE : OrderType.OPEN;
                order.source_ticket = cmt.ticket ?? 0;
                order.groupManageType = cmt.status ? GroupMap.GroupManageType.Fixed : GroupMap.GroupManageType.Manual;
                // A close removes the record from the group, and any other event stores it, so the
                // group holds only orders still open.
                if (e.updateAction == UpdateAction.UA_CLOSE)
                    clientMap.DeleteOrderFromGroup(order);
                else
                    clientMap.SetOrderToGroup(order);

                // Follower orders stop here after grouping. Only signal accounts store orders and
                // drive the followers.
                if (sender.__Type != (int)AccountType.Signal)
                    return;
                // Only opens and closes act further. Other update actions of a signal order change
                // just the group record.
                if (e.updateAction == UpdateAction.UA_OPEN)
                {
                    var o = e.Order;
                    // Equity is 0 when the connection has no account data. No is 1 and Sign
                    // NORMAL, and the order comment is kept as Remark.
                    var orderEn_signal = new T_L_OrderSignal
                    {
                        TradeAccountId = sender.__AccountId, Account = sender.__AccountUser, Equity = (decimal)(sender.Account?.Equity ?? 0), Ticket = o.Ticket, No = 1,
                        Lots = (decimal)o.Lots, Symbol = o.Symbol, Dire = (int)ToDire(o.Type), OpenPrice = (decimal)o.OpenPrice, OpenTime = o.OpenTime, OpenT = o.OpenTime.Ticks,
                        TakeProfit = (decimal)o.TakeProfit, StopLoss = (decimal)o.StopLoss, Type = (int)OrderType.OPEN, Profit = (decimal)o.Profit,
                        Sign = (int)EnumTable.T_L_OrderCommon.Sign.NORMAL, ExTime = DateTime.Now, ExT = DateTime.Now.Ticks, Remark = o.Comment,
                    };
                    // The signal order is stored before the comparison starts, so the follower
                    // record can look up its OrderSignalIdSrc by account and ticket.
                    localService.AddTradeOrder_Signal(orderEn_signal);
                    // The comparison is not awaited, so the order event returns at once. Its
                    // errors are reported inside HandleSignalOrderAsync.
                    _ = HandleSignalOrderAsync(sender, orderEn_signal);
                }
                else if (e.updateAction == UpdateAction.UA_CLOSE)
                {
                    var o = e.Order;
                    // When no stored order is found, the close is not stored, but the followers
                    // are still compared.
                    var stored = localService.GetTradeOrder_Signal(sender.__AccountUser, e.Ticket);
                    if (stored.isSuccess)
                        localService.UpdateTradeOrder_Signal(stored.data.OrderSignalId, (decimal)o.ClosePrice, o.CloseTime, o.CloseTime.Ticks, (int)OrderType.CLOSE, 0, 0, (decimal)o.Profit, null, DateTime.Now, (int)OrderType.CLOSE);
                    // The copies are closed before OnOrderUpdated starts the follower risk check.
                    CompareAllFixedOrder_Follow_withSymbol_act(o.Symbol).GetAwaiter().GetResult();
                }
            }
            catch (Exception ex)
            {
                // Errors are reported here rather than thrown, so the event raiser goes on to call
                // OnOrderUpdated.
                progressNotice_order?.Invoke(($"帐号[{sender.__AccountUser}] ticket:{e.Ticket} {ex.Message}", TracingSign.Error));
            }
        }

        /// <summary>
        /// 信号开单：比对一次（覆盖每个绑定）
        /// </summary>
        static async Task HandleSignalOrderAsync(QuoteClientReal signal, T_L_OrderSignal orderEn_signal)
        {
            try
            {
                // Only the first binding is passed, and only when the signal has any binding.
                var binds = await ServiceCacheHelper.Search_AccountBindsAsync(signal.__AccountId, false);
                // One comparison per event: it covers every binding.
                if (binds.data?.Count > 0)
                    await HandleSignalAsync(binds.data[0], orderEn_signal, QcOrderMark.SUFFIX.DEFAULT);
            }
            catch (Exception ex)
            {
                // Faults of the comparison are reported here, because nothing awaits this task.
                progressNotice_order?.Invoke(($"帐号[{signal.__AccountUser}] ticket:{orderEn_signal.Ticket} {ex.Message}", TracingSign.Error));
            }
        }

        /// <summary>
        /// 每个连线中信号帐号的绑定跟随帐号：补开该品种缺少的跟单，平掉信号已平的跟单；返回开平的单数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Task<int> CompareAllFixedOrder_Follow_withSymbol_act(string symbol)
        {
            // One comparison of a symbol at a time.
            return compareLocker.LockAsync(symbol, () => Task.Run(() =>
            {
                // The count sums the opens and closes over every signal and binding.
                var count = 0;
                // Every connected signal account is compared, not only the one that raised the
                // event, so a close on one signal also brings in line the followers of other
                // signals for this symbol.
                foreach (var signal in clientMap.ListAll().Select(c => c.val).Where(c => c.__Type == (int)AccountType.Signal && QcOpHelper.CheckConnected(c)))
                {
                    // The blocking .Result is used because this body runs on the thread pool.
                    // Signals without bindings, or whose query returned null, are skipped.
                    var binds = ServiceCacheHelper.Search_AccountBindsAsync(signal.__AccountId, false).Result.data;
                    if (binds == null || binds.Count == 0)
                        continue;
                    // The signal's open orders are read once and shared by all its bindings.
                    var signalOrders = QcHelper.GetOpenOrders_All(signal);
                    foreach (var bind in binds)
                        count += CompareFollow(signal, signalOrders, bind, symbol);
                }
                return count;
            }));
        }

        static int CompareFollow(QuoteClientReal signal, List<Order> signalOrders, T_L_TradeAccountBind bind, string symbol)
        {
            // A binding whose follower is not live, not a Follow account or not connected is
            // skipped with a warning and adds 0.
            if (!clientMap.TryGet(bind.AccountFollow, out var follow) || follow.__Type != (int)AccountType.Follow || !QcOpHelper.CheckConnected(follow))
            {
                progressNotice_order?.Invoke(($"跟随帐号[{bind.AccountFollow}]没有连线，不跟信号帐号[{signal.__AccountUser}]的{symbol}", TracingSign.Warn));
                return 0;
            }
            var count = 0;
            // Copies of this signal: the comment names its (masked) account and the source ticket.
            var masked = int.Parse(BuffConfigUtil.SdkConfig.AccountMask(signal.__AccountUser, signal.__AccountUser.ToString().Length));
            // A copy's comment must mark it as a copy and carry this signal's masked account. With
            // a salt of 100, account 12345 (five digits) masks to 12445.
            var copies = QcHelper.GetOpenOrders_All(follow).Select(o => (order: o, cmt: QcHelper.ParseComment(o.Comment)))
                .Where(x => x.cmt.status && x.cmt.account == masked).ToList();

            /*平: 信号已平的*/
            foreach (var x in copies.Where(x => !signalOrders.Any(s => s.Ticket == x.cmt.ticket)))
            {
                // This close loop is not limited to symbol. Any copy whose source ticket is no
                // longer among the signal's open orders is closed, whatever its symbol.
                var info = BuildOrderLogPrefix(follow.__AccountUser, x.order.Ticket, null, x.cmt.ticket!.Value, OrderType.CLOSE, x.order.Symbol, ToDire(x.order.Type), (decimal)x.order.OpenPrice, "跟单平仓");
                // The copy is closed with its full lots. On failure it stays open, and a later
                // comparison finds it again.
                var closed = QcHelper.CloseOrder(follow, x.order.Symbol, x.order.Ticket, x.order.Lots, false);
                if (!closed.isSuccess)
                {
                    progressNotice_order?.Invoke(($"{info} {closed.msg}", TracingSign.Error));
                    continue;
                }
                var o = closed.data.order;
                // Follow records are matched by follower account and source ticket, then narrowed
                // to the closed ticket. Only those are marked CLOSE_SUCCESS.
                foreach (var f in localService.GetTradeOrderMatch_Follow(follow.__AccountUser, x.cmt.ticket.Value).data?.Where(f => f.Ticket == o.Ticket) ?? Enumerable.Empty<T_L_OrderFollow>())
                    localService.UpdateTradeOrder_Follow(f.OrderFollowId, (decimal)o.ClosePrice, o.CloseTime, o.CloseTime.Ticks, (int)OrderType.CLOSE, 0, 0, (decimal)o.Profit, null, DateTime.Now,
                        (int)EnumTable.T_L_OrderFollow.ExStatus.CLOSE_SUCCESS, (int)OrderType.CLOSE, null);
                progressNotice_order?.Invoke(($"{info} 盈亏{o.Profit}", TracingSign.Normal_FOLLOWER));
                count++;
            }

            /*开: 该品种缺少的*/
            var missing = signalOrders.Where(o => o.Symbol == symbol && !copies.Any(x => x.cmt.ticket == o.Ticket)).ToList();
            // Openings are limited to this symbol. When nothing is missing, only the close count
            // is returned.
            if (missing.Count == 0)
                return count;
            // Risk is read only when something is to be opened. A follower stopped by risk still
            // had its copies closed above but gets no new ones.
            var risk = ServiceCacheHelper.Search_AccountRiskAsync(follow.__AccountUser, false).Result;
            if (risk.isSuccess && risk.data.RiskStatus == (int)EnumTable.T_L_TradeAccountRisk.RiskStatus.StopFollow)
            {
                progressNotice_order?.Invoke(($"跟随帐号[{follow.__AccountUser}]已风控-停止跟单，不跟信号帐号[{signal.__AccountUser}]的{symbol}", TracingSign.Warn));
                return count;
            }
            // One symbol map of this binding for the signal symbol serves every missing order.
            var map = ServiceCacheHelper.Search_AccountSymbolMapsAsync(bind.TradeAccountBindId, false).Result.data?.FirstOrDefault(c => c.SignalSymbol == symbol);
            foreach (var s in missing)
            {
                var info = BuildOrderLogPrefix(signal.__AccountUser, s.Ticket, null, s.Ticket, OrderType.OPEN, s.Symbol, ToDire(s.Type), (decimal)s.OpenPrice, $"跟随帐号[{follow.__AccountUser}]");
                // A missing map, or a mapped symbol the follower does not have, skips each order
                // with C_NO_MAPPING_SYMBOL.
                if (map == null || !follow.Symbols.ContainsKey(map.FollowSymbol))
                {
                    progressNotice_order?.Invoke(($"{info} {ResultCode.C_NO_MAPPING_SYMBOL}: 品种没有映射", TracingSign.Warn));
                    continue;
                }
                // The symbol's follow type (ALL = ONLY_BUY | ONLY_SELL) names the sides that are copied.
                if ((map.FollowType & (int)(s.Type == Op.Buy ? FollowType.ONLY_BUY : FollowType.ONLY_SELL)) == 0)
                {
                    progressNotice_order?.Invoke(($"{info} 跟随类型为{(FollowType)map.FollowType}，不跟此方向", TracingSign.Warn));
                    continue;
                }
                // Trading time is checked on the follower's own server time for the mapped symbol.
                if (!QcHelper.BeTradeTime_Symbol(follow, follow.ServerTime, map.FollowSymbol))
                {
                    progressNotice_order?.Invoke(($"{info} 非交易时间", TracingSign.Warn));
                    continue;
                }
                // Lots by the strategy: a ratio of the signal's lots, of the lots scaled by the equities, or fixed.
                var lots = bind.StrategyType == (int)EnumTable.T_L_TradeAccountBind.StrategyType.FIXED ? bind.StrategyValue
                    : bind.StrategyType == (int)EnumTable.T_L_TradeAccountBind.StrategyType.RATIO_EQUITY
                        ? (signal.Account.Equity > 0 ? (decimal)s.Lots * (decimal)follow.Account.Equity / (decimal)signal.Account.Equity * bind.StrategyValue : 0)
                        : (decimal)s.Lots * bind.StrategyValue;
                // For example, under RATIO_EQUITY with 1.0 signal lots, follower equity 5000,
                // signal equity 10000 and value 2, lots are 1.0 × 5000 / 10000 × 2 = 1.0. A signal
                // equity of 0 gives 0 lots, which is skipped here.
                if (lots <= 0)
                {
                    progressNotice_order?.Invoke(($"{info} {ResultCode.C_LIMIT_ORDER_LOT_ZERO}: 手数为0", TracingSign.Warn));
                    continue;
                }
                // The lots are fitted to the follower's symbol only after the zero check, so the
                // amount sent can differ from the computed one.
                lots = QcHelper.GetCorrectLots_Open(follow, map.FollowSymbol, lots);
                var reverse = bind.StrategyDirection == (int)EnumTable.T_L_TradeAccountBind.StrategyDirection.REVERSE;
                // REVERSE swaps the side: Buy becomes Sell, and any other type becomes Buy.
                var side = reverse ? (s.Type == Op.Buy ? Op.Sell : Op.Buy) : s.Type;
                // ParseComment reads this comment back in later comparisons to recognize the copy
                // and its source ticket; the sign marks reverse or same direction.
                var comment = QcHelper.GenerateComment(bind.StrategyType.ToString(), signal.__AccountUser, s.Ticket, 1, reverse ? '-' : '+');

                // The record is stored as OPEN_PREPARE before the order is sent, so a failed
                // opening leaves that record behind. OrderSignalIdSrc is null when the signal
                // order was not stored.
                var orderEn_follow = new T_L_OrderFollow
                {
                    OrderSignalIdSrc = localService.GetTradeOrder_Signal(signal.__AccountUser, s.Ticket).data?.OrderSignalId, TradeAccountIdSrc = signal.__AccountId,
                    AccountSrc = signal.__AccountUser, EquitySrc = (decimal)signal.Account.Equity, TicketSrc = s.Ticket, LotsSrc = (decimal)s.Lots,
                    StrategyTypeSrc = bind.StrategyType, StrategyValueSrc = bind.StrategyValue, StrategyDirectionSrc = bind.StrategyDirection,
                    TradeAccountId = follow.__AccountId, Account = follow.__AccountUser, Equity = (decimal)follow.Account.Equity, No = 1, Lots = lots, Symbol = map.FollowSymbol,
                    Dire = (int)ToDire(side), Type = (int)OrderType.OPEN, TypeSrc = (int)OrderType.OPEN, ExStatus = (int)EnumTable.T_L_OrderFollow.ExStatus.OPEN_PREPARE,
                    ExTime = DateTime.Now, ExT = DateTime.Now.Ticks, Remark = comment,
                };
                localService.AddTradeOrder_Follow(orderEn_follow);
                var opened = QcHelper.OpenOrder(follow, map.FollowSymbol, side, (double)lots, comment);
                // A failed opening is only reported. The order stays missing, so the next
                // comparison of this symbol tries again.
                if (!opened.isSuccess || opened.data.order == null)
                {
                    progressNotice_order?.Invoke(($"{info} {ResultCode.C_FOLLOW_OPEN_FAILD}: {opened.msg}", TracingSign.Error));
                    continue;
                }
                var o = opened.data.order;
                // On success the record gets the follower ticket, open price and time, and
                // OPEN_SUCCESS.
                localService.UpdateTradeOrder_Follow(orderEn_follow.OrderFollowId, o.Ticket, (decimal)o.OpenPrice, o.OpenTime, o.OpenTime.Ticks, 0, 0, 0, null, DateTime.Now,
                    (int)EnumTable.T_L_OrderFollow.ExStatus.OPEN_SUCCESS, null, null);
                // The log names the follower's new ticket together with the source ticket.
                progressNotice_order?.Invoke(($"{BuildOrderLogPrefix(follow.__AccountUser, o.Ticket, null, s.Ticket, OrderType.OPEN, o.Symbol, ToDire(o.Type), (decimal)o.OpenPrice, "跟单开仓")} {o.Lots}手", TracingSign.Normal_FOLLOWER));
                count++;
            }
            return count;
        }
        #endregion

        #region 风控
        /// <summary>
        /// 信号平单后：每个绑定且连线中的跟随帐号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static async Task CheckFollowerRiskAsync(QuoteClientReal signal)
        {
            try
            {
                var binds = await ServiceCacheHelper.Search_AccountBindsAsync(signal.__AccountId, false);
                // When the bindings query returns null data, no follower is checked.
                foreach (var bind in binds.data ?? new List<T_L_TradeAccountBind>())
                {
                    // The lock key is the follower account, so checks of a follower bound to
                    // several signals run one at a time.
                    if (clientMap.TryGet(bind.AccountFollow, out var follow) && follow.__Type == (int)AccountType.Follow && QcOpHelper.CheckConnected(follow))
                        await riskLocker.LockAsync(bind.AccountFollow.ToString(), () => CheckRiskAsync(follow));
                }
            }
            catch (Exception ex)
            {
                progressNotice_order?.Invoke(($"帐号[{signal.__AccountUser}]风控检查：{ex.Message}", TracingSign.Error));
            }
        }

        /// <summary>
        /// 净值对帐号存的余额：盈利达止盈%、亏损达止损%，或预付款比例(净值/预付款%)跌到限值即触发(限值0为不设)；
        /// 触发时存风控快照与帐号的风控状态并通知。返回是否触发
        /// </summary>
        static async Task<bool> CheckRiskAsync(QuoteClientReal follow)
        {
            var risk = await ServiceCacheHelper.Search_AccountRiskAsync(follow.__AccountUser, false);
            var accountEn = (await localService.GetTradeAccountAsync(follow.__AccountId, false)).data;
            // A missing risk row or account record skips the check, and so does a follower already
            // at StopFollow, so a breach is stored only once.
            if (!risk.isSuccess || accountEn == null || risk.data.RiskStatus == (int)EnumTable.T_L_TradeAccountRisk.RiskStatus.StopFollow)
                return false;
            var limit = risk.data;
            var equity = (decimal)follow.Account.Equity;
            // The stored balance is used when positive, and otherwise the live one. A balance of 0
            // or less ends the check without a breach.
            var balance = accountEn.Balance > 0 ? accountEn.Balance : (decimal)follow.Account.Balance;
            if (balance <= 0)
                return false;
            // For example, a balance of 10000 and equity of 11500 give 15. With LimitTakeProfit 10
            // that is OnTakeProfit, while equity of 8000 gives −20, which is checked against
            // LimitStopLoss as 20.
            var profitRate = (equity - balance) / balance * 100;
            // With no margin in use, marginLevel is null. The margin comparison is then false, so
            // the margin limit cannot trigger.
            decimal? marginLevel = follow.Account.Margin > 0 ? equity / (decimal)follow.Account.Margin * 100 : null;
            (EnumTable.T_L_TradeAccountRisk.RiskType type, decimal value)? breach =
                limit.LimitTakeProfit > 0 && profitRate >= limit.LimitTakeProfit ? (EnumTable.T_L_TradeAccountRisk.RiskType.OnTakeProfit, profitRate)
                : limit.LimitStopLoss > 0 && -profitRate >= limit.LimitStopLoss ? (EnumTable.T_L_TradeAccountRisk.RiskType.OnStopLoss, -profitRate)
                : limit.LimitMarginLevel > 0 && marginLevel <= limit.LimitMarginLevel ? (EnumTable.T_L_TradeAccountRisk.RiskType.OnMarginLevel, marginLevel!.Value)
                : null;
            // Take profit is checked first, then stop loss, then margin level, and only the first
            // breach found is stored.
            if (breach == null)
                return false;

            var (riskType, value) = breach.Value;
            var riskStatus = EnumTable.T_L_TradeAccountRisk.RiskStatus.StopFollow;
            // The remark shows the value rounded to 2 places, and the stored snapshot keeps 4
            // places along with the three limits.
            var remark = $"帐号[{follow.__AccountUser}]{riskType.ToName()}：净值{equity}，余额{balance}，{Math.Round(value, 2)}%";
            localService.UpdateTradeAccountRisk(follow.__AccountUser, riskStatus, riskType, DateTime.Now, Math.Round(value, 4), remark, limit.LimitTakeProfit, limit.LimitStopLoss, limit.LimitMarginLevel);
            ServiceCacheHelper.Abandon_AccountRisk(follow.__AccountUser);
            accountEn.riskStatus = (int)riskStatus;
            // Only the riskStatus column of this account's row is written.
            using (var db = ThreadLocalDbFactory.Create())
                db.Update(accountEn, ff => new { ff.riskStatus }, wcc => wcc.Where(a => a.TradeAccountId == accountEn.TradeAccountId));
            // The global notice carries the remark and the account's stored inner status.
            progressNotice_global_temp?.Invoke((remark, AccountType.Follow, (InnerStatus)accountEn.InnerStatus, "风控 ", riskStatus));
            return true;
        }
        #endregion
    }
}
