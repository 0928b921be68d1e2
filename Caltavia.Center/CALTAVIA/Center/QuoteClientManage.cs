/*
 * Handles the start and pause requests for trading accounts and the order events raised by their
 * terminal connections. A start wraps progress reporting in a callback that logs each step, moves
 * the account's stored status forward and notifies the host, then hands that callback to
 * ExecLoginAsync. A pause looks the connection up in the shared clientMap and logs it out. Order
 * update events record their latest details on the grouped order in clientMap, log opens for
 * signal and follower accounts through progressNotice_order, and start a follower risk check when
 * a signal account closes an order.
 */
using CALTAVIA.Common;
using CALTAVIA.Common.Extension;
using CALTAVIA.Entity;
using System;
using static System.EnumData_.Free;
using EnumTable = System.EnumData_.Table;
using CALTAVIA.Servicer;
using TradingAPI.MT4Server;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Linq;
using System.IO;
using System.Security.Cryptography;

namespace CALTAVIA.Center
{
    public partial class QuoteClientManage
    {
        static ILocalService localService = new LocalService();
        /// <summary>
        /// Tags order-progress messages; the order handler sends Normal_SIGNALLER for
        /// signal-account opens and Normal_FOLLOWER for follower opens.
        /// </summary>
        public enum TracingSign
        {
            Normal_SIGNALLER,
            Normal_FOLLOWER,
            Warn,
            Error,
        }

        #region 連線管理
        /// <summary>
        /// Shared connection map that the start path uses for the pending-login token, the pause
        /// path for lookup and the order handler for finding grouped orders.
        /// </summary>
        static QuoteClientMap clientMap = new QuoteClientMap();

        private static InnerLockerStorage accountLocker = new InnerLockerStorage(1800000d, 600000d, null);/*是否被嘗試連線*/
        private static ConcurrentDictionary<int, DateTime> lastCheckTimes =
                                                 new ConcurrentDictionary<int, DateTime>();


        /// <summary>
        /// 通知給外部的主線程
        /// </summary>
        public static Action<(string msg, EnumTable.T_L_TradeAccount.Type account_type, EnumTable.T_L_TradeAccount.InnerStatus? innerStatus,
            string title_add, EnumTable.T_L_TradeAccountRisk.RiskStatus? riskStatus)>? progressNotice_global_temp = null;
        /// <summary>
        /// 帳號開啟/暫停的交易帳戶
        /// </summary>
        public static Action<(string msg, EnumTable.T_L_TradeAccount.Type account_type, LoginExeType exeType)>? AccountStart_global_temp = null;
        /// <summary>
        /// 進場執行中~
        /// </summary>
        public static Action<(string msg, TracingSign sign)>? progressNotice_order = null;

        /// <summary>
        /// Each stage has its own locker instance built with the same arguments, and some have
        /// their own int-keyed timestamp map.
        /// </summary>
        private static InnerLockerStorage signalLocker = new InnerLockerStorage(1800000d, 600000d, null);
        private static InnerLockerStorage followLocker = new InnerLockerStorage(1800000d, 600000d, null);
        private static ConcurrentDictionary<int, DateTime> signalCheckTimes = new ConcurrentDictionary<int, DateTime>();
        private static InnerLockerStorage closeLocker = new InnerLockerStorage(1800000d, 600000d, null);
        private static ConcurrentDictionary<int, DateTime> closeCheckTimes = new ConcurrentDictionary<int, DateTime>();
        private static InnerLockerStorage riskLocker = new InnerLockerStorage(1800000d, 600000d, null);
        private static ConcurrentDictionary<int, DateTime> riskCheckTimes = new ConcurrentDictionary<int, DateTime>();
        private static InnerLockerStorage compareLocker = new InnerLockerStorage(1800000d, 600000d, null);


        /// <summary>
        /// 進出方式: 開/暫停
        /// </summary>
        /// <param name="accountEn"></param>
        /// <param name="loginExeType"></param>
        /// <returns></returns>
        public static async Task<Result<object>> AccountStartAsync(T_L_TradeAccount accountEn, LoginExeType loginExeType,
            Action<(EnumTable.T_L_TradeAccount.InnerStatus? innerStatus, string progressMsg)>? progressNotice = null,
            Action<(int token, int loop_max)>? loginLoopStart = null)
        {
            // Any value other than Start falls through to the pause branch.
            if (loginExeType == LoginExeType.Start)
            {
                /*開啟帳號*/
                Action<(EnumTable.T_L_TradeAccount.InnerStatus innerStatus, string progressMsg)> progressNotice_loginStart = (step) =>
                {
                    /*更新DB*/
                    if (true)
                    {
                        // Caps the stored message at 3000 characters. A 3500-character message
                        // keeps its first 3000, and a 2000-character one is kept whole. The same
                        // capped text goes to the log row, the account row and the global notice.
                        var progressMsgDb = step.progressMsg.Length >= 3000 ? step.progressMsg.Substring(0, 3000) : step.progressMsg;
                        using (var db = ThreadLocalDbFactory.Create())
                        {
                            var loginInfo_en = new T_L_TradeAccountLog()
                            {
                                account = accountEn.Account,
                                type = accountEn.Type,
                                progressNoticeMsg = progressMsgDb,
                                innerStatus = step.innerStatus,
                            };
                            // A log row is written for every progress step, whether or not the
                            // account row update below succeeds.
                            DataLoggerMap<T_L_TradeAccountLog>.Add(loginInfo_en, db);

                            var account_en = accountEn;
                            account_en.InnerStatus = (int)step.innerStatus;
                            account_en.Remark = progressMsgDb;
                            account_en.TryTime = DateTime.UtcNow;
                            UpdateFieldsResult result = db.Update(account_en, ff => new
                            {
                                ff.InnerStatus,
                                ff.Remark,
                                ff.TryTime,
                                ff.UpdateTime,
                            }, wcc =>
                            {
                                // Only lets the stored status move forward. For example, with a
                                // stored status of 3 and a new one of 5 the row is updated, but
                                // with a stored status of 5 and a new one of 3 no row matches, so
                                // the result does not report success.
                                wcc.Where(a => a.TradeAccountId == account_en.TradeAccountId && a.InnerStatus < (int)step.innerStatus);
                            });
                            // Reaching this branch means the status was not advanced, usually
                            // because a later step has already been written.
                            if (result == null || !result.HasSuccess)
                            {
                                // Only these two statuses get a second attempt. Any other rejected
                                // status is just logged as a failed transition.
                                if (loginInfo_en.innerStatus == EnumTable.T_L_TradeAccount.InnerStatus.Opened_Notice ||
                                       loginInfo_en.innerStatus == EnumTable.T_L_TradeAccount.InnerStatus.Opened_Sub_Start)
                                {
                                    /*下面這2個狀態，無條件更新 --------------------------------🔴*/
                                    if (true)
                                    {
                                        var account_en_new = accountEn;
                                        account_en_new.InnerStatus = (int)step.innerStatus;
                                        account_en_new.Remark = progressMsgDb;
                                        account_en_new.TryTime = DateTime.UtcNow;
                                        UpdateFieldsResult result_final = db.Update(account_en_new, ff => new
                                        {
                                            ff.InnerStatus,
                                            ff.Remark,
                                            ff.TryTime,
                                            ff.UpdateTime,
                                        }, wcc =>
                                        {
                                            // Repeats the same field update but passes false as
                                            // the first argument to Where along with the same
                                            // predicate. Whatever the outcome, it is only logged
                                            // together with the account as JSON.
                                            wcc.Where(false, a => a.TradeAccountId == account_en_new.TradeAccountId && a.InnerStatus < (int)step.innerStatus);
                                        });
                                        if (result_final == null || !result_final.HasSuccess)
                                        {
                                            LogTrace.Log($"!= !OK", nameof(AccountStartAsync));
                                            LogTrace.Log($"{account_en_new.ToJson(camelCaseProperty: false)}", nameof(AccountStartAsync));
                                        }
                                        else
                                        {
                                            LogTrace.Log($"== OK", nameof(AccountStartAsync));
                                            LogTrace.Log($"{account_en_new.ToJson(camelCaseProperty: false)}", nameof(AccountStartAsync));
                                        }
                                    }
                                }
                                else
                                {
                                    /*其餘: 不用特別處理
                                     * 👉因為現狀連線一定是比較晚，所以很可能已經有更後面的狀態了
                                     */
                                    LogTrace.Log($"id:{account_en.TradeAccountId}, {((EnumTable.T_L_TradeAccount.InnerStatus)account_en.InnerStatus).ToName()} -> {step.innerStatus.ToName()}, false.");
                                }
                            }

                            /*通知給外部的主線程 - 【然後回吐至外面】*/
                            progressNotice?.Invoke(step);
                            // Forwards the step to the host's global listener, with a title prefix
                            // marking it as opening progress and the account's risk status
                            // attached.
                            progressNotice_global_temp?.Invoke((progressMsgDb, (EnumTable.T_L_TradeAccount.Type)accountEn.Type/*實單..*/, (EnumTable.T_L_TradeAccount.InnerStatus)accountEn.InnerStatus, "開啟處理進度 ", (EnumTable.T_L_TradeAccountRisk.RiskStatus?)accountEn.riskStatus));
                        }
                    }

                    /*登入中..並塞暫時的TK- 【然後回吐至外面】*/
                    if (step.innerStatus == EnumTable.T_L_TradeAccount.InnerStatus.Opened_Login_Pendding)
                    {
                        /*如果發送"登出帳號"請求 - 可知登入中的連線還沒有等級.. 必須持久的TK*/
                        clientMap.UpdateMapPending_login_TK(accountEn.Account, accountEn.Type, qc: null, mt4ServerHost: accountEn.ServerName);
                        // Registers the account as a pending login in clientMap, so a logout
                        // request arriving during login can find it. The host first gets the
                        // pending token and its loop maximum, then a (0, 0) pair straight after.
                        loginLoopStart?.Invoke((clientMap.Pending_login_TK, clientMap.Pending_login_TK_SYS_LOOP_MAX));

                        /*外部回吐*/
                        loginLoopStart?.Invoke((0, 0));
                    }
                };

                /*執行 - 插入建立mt4物件, 連線; 成功返回true*/
                var data_task = ExecLoginAsync(accountEn, progressNotice_loginStart, null);
                // The wrapped callback is passed to ExecLoginAsync, whose result is returned to
                // the caller unchanged.
                return await data_task;
            }
            else
            {
                /*關閉帳號*/
                Result<object> result_close;
                if (true)
                {/*更新DB*/
                    T_L_TradeAccount account_en = accountEn;
                    // The pause status comes from mapping PauseAccount, and it is set on the
                    // account before the logout whatever state it had.
                    var innerStatus = LoginExeType.PauseAccount.TransInnerStatus();

                    /*關閉帳號 - 無條件*/
                    account_en.InnerStatus = (int)innerStatus;
                    account_en.Remark = "已收到要關閉帳號之請求....";
                    // An empty callback is passed, so the host is notified once after the pause
                    // finishes rather than per step.
                    result_close = await AccountPauseAsync(account_en, (m) => { });
                }

                /*通知給外部的主線程/UI/日誌 - 帳戶會選擇活絡中(opened_sub_start) / or 警示中(駕駛模式~)(opened_tip) ..等狀態*/
                progressNotice?.Invoke(((EnumTable.T_L_TradeAccount.InnerStatus)accountEn.InnerStatus, result_close.msg));
                // Sends the pause outcome message to the global listener with a prefix marking it
                // as closing progress.
                progressNotice_global_temp?.Invoke((result_close.msg, (EnumTable.T_L_TradeAccount.Type)accountEn.Type/*實單..*/, (EnumTable.T_L_TradeAccount.InnerStatus)accountEn.InnerStatus, "關閉處理進度 ", (EnumTable.T_L_TradeAccountRisk.RiskStatus?)accountEn.riskStatus));
                return result_close;
            }
        }

        /// <summary>
        /// 快照\掛起: 登出mt4連線
        /// </summary>
        /// <param name="accountEn"></param>
        /// <param name="progressNotice"></param>
        /// <returns></returns>
        public static async Task<Result<object>> AccountPauseAsync(T_L_TradeAccount accountEn,
            Action<(EnumTable.T_L_TradeAccount.InnerStatus? innerStatus, string progressMsg)>? progressNotice = null)
        {
            // Looks in both the active and the pending entries of clientMap, so an account still
            // logging in can also be paused.
            var quoteClientReal = clientMap.GetMapOrPending(accountEn.Account, accountEn.Type);
            if (quoteClientReal == null)
            {
                // With no connection found, nothing is logged out, and a success result marked
                // with the system-priority data is returned.
                return ValidateClient(QuoteClientReal.Disable_Connecter);
            }

            // The false argument is passed straight through to quoteReal_logout_async along with
            // the account, type and caller's callback.
            return await quoteReal_logout_async(accountEn.Account, accountEn.Type, false, progressNotice);
        }
        /// <summary>
        /// 一開始的夢魘，必須將系統連線 搶在 用戶第1次連線 之前
        /// </summary>
        private static Result<object> ValidateClient(QuoteClientReal qc)
        {
            // Logs the connection's user and login type. The result reports Success with data set
            // to "SystemConnect_Priority", so callers can tell this case apart from a real logout
            // by the data value.
            LogTrace.Log($"account(account_user:{qc.__AccountUser}, loginType:{((EnumTable.T_L_TradeAccount.Type)qc.__Type).ToName()}), 被系統搶先連線. 讓它先跑一次.");
            Result<object> res = new Result<object>(ResultCode.C_SUCCESS);
            res.data = "SystemConnect_Priority";
            return res;
        }
        #endregion

        #region 訂單(狀態)交易 - Open
        /// <summary>
        /// 下方以這個info作為log之前綴 
        /// </summary>
        /// <param name="account_user"></param>
        /// <param name="ticketNo"></param>
        /// <returns></returns>
        static string BuildOrderLogPrefix(int account_user, int ticketNo, int? token, int ticketSrc, EnumTable.T_L_OrderCommon.Type? ota_type, string symbol, EnumTable.T_L_OrderCommon.Dire? dire, decimal? openPrice, string fromPage = "")
        {
            // Adds the "來自" prefix only when fromPage has a value, so an empty page adds nothing
            // to the text.
            if (fromPage.HasValue())
                fromPage = $"來自 {fromPage}";
            // Builds a parenthesised prefix for log lines. For example, token 7, user 1001, ticket
            // 555 and source 444 give "(7, 1001, ticket:555(from_444), " followed by the type and
            // symbol, a slash, the direction and price, and then the page text.
            return $"({token}, {account_user}, ticket:{ticketNo}(from_{ticketSrc}), {ota_type.ToName_opext()}{symbol}/{dire.ToName_opext()}{openPrice.ToJson()}{fromPage})";
        }


        /// <summary>
        /// Event handler for a terminal connection. The sender is cast to QuoteClientReal, so it
        /// must be raised by one.
        /// </summary>
        static void OnOrderUpdated(object source, OrderUpdateEventArgs e)
        {
            QuoteClientReal sender = (QuoteClientReal)source;
            /*本機休市*/
            var localCloseMarket = CALTAVIA.Common.Tools.LocalTodayIsCloseMarket();

            // Finds the grouped order by the connection's user and the event's ticket. It also
            // yields the index that is stored on the order below.
            var orderNow = clientMap.GetOrderFromGroup(new GroupMap.QC_order(sender.__AccountUser, e.Ticket), out int index_new);
            if (orderNow != null)
            {/*高中低: 事件回報最新引數*/
                // Keeps the latest event details on the grouped order, stamping UTC time and
                // whether the local market is closed today.
                orderNow.index_onOrderUpateEvent = index_new;
                orderNow.localCloseMarket = localCloseMarket;
                orderNow.onOrderUpdateEvent_order = e.Order;
                orderNow.UpdateTime = DateTime.UtcNow;
                orderNow.updateAction = e.updateAction;
            }

            /*只處理開單/平倉*/
            if (e.updateAction == UpdateAction.UA_OPEN ||
                  e.updateAction == UpdateAction.UA_CLOSE)
            {
                if (e.updateAction == UpdateAction.UA_OPEN)
                {/*信號 👉打開用戶的開單請求 51351*/
                    // The login type decides whether the connection is a signal account or a
                    // follower.
                    if (sender.__Type == (int)EnumTable.T_L_TradeAccount.Type.Signal)
                    {/*🔵信號 開單*/
                        /*write log*/
                        if (progressNotice_order != null)
                        {
                            // The log entry takes its source ticket, order type, symbol, direction
                            // and price from the grouped order found above (left empty for a ticket
                            // in no group), and its token from the event's srcToken.
                            var info = BuildOrderLogPrefix(sender.__AccountUser, e.Ticket, e.srcToken.Value, orderNow?.source_ticket ?? 0, orderNow?.order_type, orderNow?.Symbol, orderNow?.Cmd, orderNow?.OpenPrice,
                                fromPage: $"帳號{sender.__AccountUser}之開單事件");
                            progressNotice_order((info, TracingSign.Normal_SIGNALLER));
                        }
                    }
                    else
                    {/*跟單 開單*/
                        // Fixed-position follower orders produce no log entry when they open.
                        if (orderNow?.groupManageType == GroupMap.GroupManageType.Fixed)
                        {
                            /*📱固倉單 👉本來就沒有想到，要再激進的再補倉 
                             * 2022.12.14補充: 反正訂閱者的邏輯已經改成優先"開單". 沒有開單前，重複接收發送也不妨礙*/
                        }
                        else
                        {
                            /*write log*/
                            if (progressNotice_order != null)
                            {
                                var info = BuildOrderLogPrefix(sender.__AccountUser, e.Ticket, e.srcToken.Value, orderNow?.source_ticket ?? 0, orderNow?.order_type, orderNow?.Symbol, orderNow?.Cmd, orderNow?.OpenPrice,
                                    fromPage: $"帳號{sender.__AccountUser}之開單事件");
                                progressNotice_order((info, TracingSign.Normal_FOLLOWER));
                            }
                        }
                    }
                }
                else
                {
                    /*關閉*/
                    if (sender.__Type == (int)EnumTable.T_L_TradeAccount.Type.Signal)
                    {/*🔵信號 關單*/
                        // Started without waiting, so the event handler returns before the
                        // follower risk check finishes.
                        _ = CheckFollowerRiskAsync(sender);
                    }
                }
            }
        }

        /// <summary>
        /// 已知交易訂單更新-用戶觸發的【開單】
        /// </summary>
        /// <param name="tradeAccuntBind"></param>
        /// <param name="orderEn_signal"></param>
        /// <returns></returns>
        static async Task HandleSignalAsync(T_L_TradeAccountBind tradeAccuntBind, T_L_OrderSignal orderEn_signal, char order_openSign)
        {
            // Passes the arguments through and discards the result of OpenFollowOrderAsync.
            await OpenFollowOrderAsync(tradeAccuntBind, orderEn_signal, order_openSign);
        }
        /// <summary>
        /// 單一宣導一件【開單】
        /// </summary>
        internal static async Task<Result<object>> OpenFollowOrderAsync(T_L_TradeAccountBind tradeAccuntBind, T_L_OrderSignal orderDb_src, char order_openSign)
        {
            /*傳入錯誤，立即返回錯誤*/
            {
                // Only a signal order with Opened status goes ahead. It runs the fixed-order
                // comparison for its symbol and returns Success whatever count comes back.
                if (orderDb_src.Type == (int)EnumTable.T_L_OrderCommon.Type.OPEN)
                {
                    await CompareAllFixedOrder_Follow_withSymbol_act(orderDb_src.Symbol);
                    return new Result<object>(ResultCode.C_SUCCESS);
                }
                // Any other status is rejected as invalid data, and no comparison is run.
                return new Result<object>(ResultCode.C_PARAM_ERROR);
            }
        }
        #endregion
    }
}
