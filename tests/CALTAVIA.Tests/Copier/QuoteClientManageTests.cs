using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using CALTAVIA.Center;
using CALTAVIA.Entity;
using CALTAVIA.Repository.IDatabase;
using CALTAVIA.Servicer;
using CALTAVIA.Tests.Center;
using CALTAVIA.Tests.Servicer;
using Dapper;
using Xunit;
using static System.EnumData_.Free;
using Info = System.SystemData_.ServerInfo;
using AccType = System.EnumData_.Table.T_L_TradeAccount.Type;
using Status = System.EnumData_.Table.T_L_TradeAccount.InnerStatus;
using Strategy = System.EnumData_.Table.T_L_TradeAccountBind.StrategyType;
using Direction = System.EnumData_.Table.T_L_TradeAccountBind.StrategyDirection;
using RiskStatus = System.EnumData_.Table.T_L_TradeAccountRisk.RiskStatus;
using OrderType = System.EnumData_.Table.T_L_OrderCommon.Type;

namespace CALTAVIA.Tests.Copier;

/// <summary>
/// Accounts started and paused through QuoteClientManage.AccountStartAsync against the stand-in MT4
/// server, trades typed on its console; every account a test starts is paused at its end.
/// </summary>
[Collection("Global")]
public class QuoteClientManageTests : IClassFixture<MT4ServerFixture>, IClassFixture<LocalDbFixture>, IDisposable
{
    readonly MT4ServerFixture _server;
    readonly ILocalService _svc = new LocalService();
    readonly List<string> _orders = new List<string>();
    readonly List<(string msg, RiskStatus? risk)> _global = new List<(string, RiskStatus?)>();

    public QuoteClientManageTests(MT4ServerFixture server, LocalDbFixture db)
    {
        _server = server;
        Info.Database.Master_Local_Base_Biz = db.Path;
        QuoteClientManage.progressNotice_order = m => { lock (_orders) _orders.Add($"{m.sign} {m.msg}"); };
        QuoteClientManage.progressNotice_global_temp = m => { lock (_global) _global.Add((m.msg, m.riskStatus)); };
    }

    public void Dispose()
    {
        QuoteClientManage.progressNotice_order = null;
        QuoteClientManage.progressNotice_global_temp = null;
    }

    static string NewId() => Guid.NewGuid().ToString("N");

    /// <summary>An account on its own platform server: a dead address or firstPort (fastest) and the stand-in (slower).</summary>
    T_L_TradeAccount Add(int login, string pwd, AccType type, decimal balance = 0, int? firstPort = null)
    {
        var srv = NewId();
        var acc = new T_L_TradeAccount { TradeAccountId = NewId(), PlatServerId = srv, ServerName = "Live", Account = login, TradePwd = PlatAccountHelper.Encrypt_AccountPwd(pwd).data, Type = (int)type, Balance = balance };
        using var c = DbLibrary.CreateConnection(DbLibrary.Database._bind);
        c.Insert(new T_L_PlatSerDetail { PlatServerId = srv, ServerName = "Dead", ServerHost = MT4ServerFixture.Host, ServerPort = firstPort ?? PlatAccountHelperTests.ClosedPort(), Delay = 10 });
        c.Insert(new T_L_PlatSerDetail { PlatServerId = srv, ServerName = "Live", ServerHost = MT4ServerFixture.Host, ServerPort = _server.Port, Delay = 50 });
        c.Insert(acc);
        return acc;
    }

    void Bind(T_L_TradeAccount signal, T_L_TradeAccount follow, Strategy strategy, decimal value, Direction direction, string symbol, string followSymbol)
    {
        var bind = new T_L_TradeAccountBind { TradeAccountBindId = NewId(), TradeAccountSignalId = signal.TradeAccountId, AccountSignal = signal.Account, TradeAccountFollowId = follow.TradeAccountId, AccountFollow = follow.Account, StrategyType = (int)strategy, StrategyValue = value, StrategyDirection = (int)direction };
        var map = new T_L_TradeAccountBindSyb { TradeAccountBindId = bind.TradeAccountBindId, TradeAccountFollowId = follow.TradeAccountId, SignalSymbol = symbol, FollowSymbol = followSymbol, FollowType = 3 };
        Assert.True(_svc.ExTradeAccountBind(follow.TradeAccountId, new List<T_L_TradeAccountBind> { bind }, new List<T_L_TradeAccountBindSyb> { map }).IsSucceed);
    }

    static async Task<(Result<object> result, List<Status?> steps)> Run(T_L_TradeAccount acc, LoginExeType exeType)
    {
        var steps = new List<Status?>();
        var result = await QuoteClientManage.AccountStartAsync(acc, exeType, m => steps.Add(m.innerStatus));
        return (result, steps);
    }

    Status Stored(T_L_TradeAccount acc) => (Status)_svc.GetTradeAccount(acc.TradeAccountId).Data.InnerStatus;

    static List<Status> Logged(int account)
    {
        using var c = DbLibrary.CreateConnection(DbLibrary.Database._bind);
        return c.Query<Status>("SELECT innerStatus FROM T_L_TradeAccountLog WHERE account = @account ORDER BY rowid", new { account }).ToList();
    }

    int Ticket(Func<string, bool> line) => int.Parse(Regex.Match(_server.WaitForLine(line, 20000), @"#(\d+)").Groups[1].Value);

    static async Task Until(Func<bool> done, int timeoutMs = 20000)
    {
        for (var end = DateTime.UtcNow.AddMilliseconds(timeoutMs); !done(); await Task.Delay(100))
            Assert.True(DateTime.UtcNow < end, "timed out");
    }

    [Fact]
    public async Task B1_Start_LogsInFastestServerFirst_StoresAndLogsEachStep_RegistersTheConnection()
    {
        var acc = Add(1001, "signal1001", AccType.Signal);
        var loops = new List<(int, int)>();
        var steps = new List<Status?>();
        try
        {
            var result = await QuoteClientManage.AccountStartAsync(acc, LoginExeType.Start, m => steps.Add(m.innerStatus), l => loops.Add(l));

            Assert.True(result.isSuccess, result.msg);
            Assert.True(((QuoteClientReal)result.data).IsConnected);
            var expected = new[] { Status.Opened_Login_Pendding, Status.Opened_Notice, Status.Connecting, Status.Connecting, Status.Logedin, Status.ConnectedButNoTrade };
            Assert.Equal(expected.Cast<Status?>(), steps);
            Assert.Equal(expected, Logged(1001).Skip(Logged(1001).Count - 6).ToArray());
            Assert.Equal(Status.ConnectedButNoTrade, Stored(acc));
            Assert.Equal((0, 0), loops[1]);
            Assert.Equal(10, loops[0].Item2);
        }
        finally
        {
            await Run(acc, LoginExeType.PauseAccount);
        }
    }

    [Fact]
    public async Task B2_Pause_LogsOutStoresThePauseAndForgetsTheConnection()
    {
        var acc = Add(1002, "signal1002", AccType.Signal);
        var qc = (QuoteClientReal)(await Run(acc, LoginExeType.Start)).result.data;

        var (paused, steps) = await Run(acc, LoginExeType.PauseAccount);

        Assert.True(paused.isSuccess);
        Assert.Equal(new Status?[] { Status.PAUSED }, steps);
        Assert.Equal(Status.PAUSED, Stored(acc));
        await Until(() => !qc.IsConnected);
        _server.WaitForLine(l => l.StartsWith("logout 1002"));
        Assert.Equal("SystemConnect_Priority", (await Run(acc, LoginExeType.PauseAccount)).result.data);
    }

    [Fact]
    public async Task B3_SignalTrade_CopiedWithRatioDirectionAndSymbolMap_AndItsCloseClosesTheCopy()
    {
        var signal = Add(1001, "signal1001", AccType.Signal);
        var follow = Add(2001, "follow2001", AccType.Follow);
        Bind(signal, follow, Strategy.RATIO_LOT, 2, Direction.REVERSE, "EURUSD", "GBPUSD");
        try
        {
            Assert.Equal(Status.ConnectedWithTraging, (await Run(follow, LoginExeType.Start)).steps.Last());
            Assert.Equal(Status.ConnectedWithTraging, (await Run(signal, LoginExeType.Start)).steps.Last());

            _server.Send("open 1001 EURUSD buy 0.1");
            var signalTicket = Ticket(l => l.StartsWith("opened #") && l.Contains(" EURUSD buy 0.1 at"));
            var copyTicket = Ticket(l => l.StartsWith("UA_OPEN #") && l.Contains(" 2001 GBPUSD Sell 0.2 "));
            _server.Send($"close 1001 {signalTicket}");
            _server.WaitForLine(l => l.StartsWith($"UA_CLOSE #{copyTicket} 2001 "), 20000);

            await Until(() => _svc.GetTradeOrderList_Follow(2001, OrderType.CLOSE).Data.Any(f => f.Ticket == copyTicket && f.TicketSrc == signalTicket && f.Lots == 0.2m
                && f.ExStatus == (int)System.EnumData_.Table.T_L_OrderFollow.ExStatus.CLOSE_SUCCESS));
            Assert.Contains(_svc.GetTradeOrderList_Signal(1001, OrderType.CLOSE).Data, o => o.Ticket == signalTicket && o.Lots == 0.1m);
            lock (_orders)
            {
                Assert.Contains(_orders, o => o.StartsWith("Normal_SIGNALLER") && o.Contains($"ticket:{signalTicket}"));
                Assert.Contains(_orders, o => o.StartsWith("Normal_FOLLOWER") && o.Contains($"ticket:{copyTicket}(from_{signalTicket})"));
            }
        }
        finally
        {
            await Run(signal, LoginExeType.PauseAccount);
            await Run(follow, LoginExeType.PauseAccount);
        }
    }

    [Fact]
    public async Task B4_SignalClose_ChecksTheFollowersEquity_AndStoresABreachedLimit()
    {
        var signal = Add(1002, "signal1002", AccType.Signal);
        // Stored with 20000: the 5000 the server holds is a 75 % loss against it.
        var follow = Add(2002, "follow2002", AccType.Follow, balance: 20000);
        using (var c = DbLibrary.CreateConnection(DbLibrary.Database._bind))
            c.Insert(new T_L_TradeAccountRisk { TradeAccountId = follow.TradeAccountId, Account = 2002, LimitStopLoss = 10, LimitTakeProfit = 50 });
        ServiceCacheHelper.Abandon_AccountRisk(2002);
        Bind(signal, follow, Strategy.FIXED, 0.01m, Direction.NORMAL, "EURUSD", "EURUSD");
        try
        {
            await Run(follow, LoginExeType.Start);
            await Run(signal, LoginExeType.Start);
            _server.Send("open 1002 XAUUSD sell 0.05");
            _server.Send($"close 1002 {Ticket(l => l.StartsWith("opened #") && l.Contains(" XAUUSD sell 0.05 at"))}");

            await Until(() => _svc.GetTradeAccountRisk(2002).Data.RiskStatus == (int)RiskStatus.StopFollow);
            var risk = _svc.GetTradeAccountRisk(2002).Data;
            Assert.Equal((int)System.EnumData_.Table.T_L_TradeAccountRisk.RiskType.OnStopLoss, risk.RiskType);
            Assert.InRange(risk.Snap_Value, 74m, 76m);
            Assert.Equal(10m, risk.Snap_LimitStopLoss);
            Assert.Equal((int)RiskStatus.StopFollow, _svc.GetTradeAccount(follow.TradeAccountId).Data.riskStatus);
            lock (_global)
                Assert.Contains(_global, g => g.risk == RiskStatus.StopFollow && g.msg.Contains("帐号[2002]"));
        }
        finally
        {
            await Run(signal, LoginExeType.PauseAccount);
            await Run(follow, LoginExeType.PauseAccount);
        }
    }

    [Fact]
    public async Task Pause_WhileTheFirstServerHangs_KeepsThePausedStatus()
    {
        var hang = new TcpListener(IPAddress.Loopback, 0);
        hang.Start();
        // The only Follow row of 1002: the pause of a pending login finds its row by number and type.
        var acc = Add(1002, "signal1002", AccType.Follow, firstPort: ((IPEndPoint)hang.LocalEndpoint).Port);
        var start = Run(acc, LoginExeType.Start);
        using (await hang.AcceptTcpClientAsync())
            await Run(acc, LoginExeType.PauseAccount);
        hang.Stop();

        Assert.Equal(ResultCode.C_ACCOUNT_STATUS_PAUSE, (await start).result.code);
        Assert.Equal(Status.PAUSED, Stored(acc));
    }

    [Fact]
    public async Task SignalTrade_RunsOneComparison_ForAllItsBindings()
    {
        var signal = Add(1002, "signal1002", AccType.Signal);
        foreach (var follow in new[] { Add(2001, "follow2001", AccType.Follow), Add(2002, "follow2002", AccType.Follow) })
            Bind(signal, follow, Strategy.RATIO_LOT, 1, Direction.NORMAL, "USDJPY", "USDJPY");
        int Warned(int follow) { lock (_orders) return _orders.Count(o => o.StartsWith($"Warn 跟随帐号[{follow}]没有连线")); }
        try
        {
            await Run(signal, LoginExeType.Start);
            _server.Send("open 1002 USDJPY sell 0.3");
            var ticket = Ticket(l => l.StartsWith("opened #") && l.Contains(" USDJPY sell 0.3 at"));

            await Until(() => Warned(2001) > 0 && Warned(2002) > 0);
            await Task.Delay(1000);
            Assert.Equal((1, 1), (Warned(2001), Warned(2002)));
            _server.Send($"close 1002 {ticket}");
        }
        finally
        {
            await Run(signal, LoginExeType.PauseAccount);
        }
    }

    [Fact]
    public async Task Start_OfAConnectedAccount_IsRefused_AndItsStepDoesNotMoveTheStoredStatusBack()
    {
        var acc = Add(1002, "signal1002", AccType.Signal);
        try
        {
            await Run(acc, LoginExeType.Start);

            var (again, steps) = await Run(acc, LoginExeType.Start);

            Assert.Equal(ResultCode.C_ACCOUNT_LOGIN_EXISTING, again.code);
            Assert.Equal(new Status?[] { Status.Logedin }, steps);
            Assert.Equal(Status.Logedin, Logged(1002).Last());
            Assert.Equal(Status.ConnectedButNoTrade, Stored(acc));
        }
        finally
        {
            await Run(acc, LoginExeType.PauseAccount);
        }
    }

    [Fact]
    public async Task Start_WithAWrongPassword_StoresPwdInvalid_AndLeavesNoConnection()
    {
        var acc = Add(1002, "wrong", AccType.Signal);

        var (result, steps) = await Run(acc, LoginExeType.Start);

        Assert.Equal(ResultCode.C_PASSWORD_ERROR, result.code);
        Assert.Contains("Invalid password", result.msg);
        Assert.Equal(new Status?[] { Status.Opened_Login_Pendding, Status.Opened_Notice, Status.Connecting, Status.Connecting, Status.PwdInvalid }, steps);
        Assert.Equal(Status.PwdInvalid, Stored(acc));
        Assert.Equal("SystemConnect_Priority", (await Run(acc, LoginExeType.PauseAccount)).result.data);
    }

    [Fact]
    public async Task Opens_InNoGroup_AreStillLogged()
    {
        var accounts = new[] { Add(1001, "signal1001", AccType.Signal), Add(2001, "follow2001", AccType.Follow) };
        try
        {
            foreach (var acc in accounts)
            {
                // A comment of the copy form with no ticket fails to parse, so the order joins no group.
                var qc = (QuoteClientReal)(await Run(acc, LoginExeType.Start)).result.data;
                var ticket = QcHelper.OpenOrder(qc, "GBPUSD", TradingAPI.MT4Server.Op.Buy, 0.1, "IB+3.c.12345,+").data.order.Ticket;
                QcHelper.CloseOrder(qc, "GBPUSD", ticket, 0.1, false);
                await Until(() => { lock (_orders) return _orders.Any(o => o.StartsWith("Normal_") && o.Contains($"ticket:{ticket}(")); });
            }
        }
        finally
        {
            foreach (var acc in accounts)
                await Run(acc, LoginExeType.PauseAccount);
        }
    }

    [Fact]
    public async Task SignalTrade_OnAnUnmappedSymbol_IsNotCopied()
    {
        var signal = Add(1001, "signal1001", AccType.Signal);
        var follow = Add(2001, "follow2001", AccType.Follow);
        Bind(signal, follow, Strategy.RATIO_LOT, 1, Direction.NORMAL, "EURUSD", "EURUSD");
        try
        {
            await Run(follow, LoginExeType.Start);
            await Run(signal, LoginExeType.Start);
            _server.Send("open 1001 USDJPY buy 0.1");
            var ticket = Ticket(l => l.StartsWith("opened #") && l.Contains(" USDJPY buy 0.1 at"));

            await Until(() => { lock (_orders) return _orders.Any(o => o.StartsWith("Warn") && o.Contains($"ticket:{ticket}") && o.Contains(nameof(ResultCode.C_NO_MAPPING_SYMBOL))); });
            _server.Send($"close 1001 {ticket}");
            _server.WaitForLine(l => l.StartsWith($"UA_CLOSE #{ticket} "));
            Assert.Throws<TimeoutException>(() => _server.WaitForLine(l => l.StartsWith("UA_OPEN") && l.Contains(" 2001 USDJPY "), 500));
        }
        finally
        {
            await Run(signal, LoginExeType.PauseAccount);
            await Run(follow, LoginExeType.PauseAccount);
        }
    }
}
