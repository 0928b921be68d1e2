/*
 * Runs the local service against a temporary SQLite file. The tests cover platforms and their
 * servers, trade accounts with risk and symbol rows, bindings between signal and follow accounts,
 * signal and follow orders, and settings. LocalDbFixture sets the global database path and builds
 * the schema once per class, and every test instance points the path back at that file. All tests
 * share the one file, so each uses fresh ids or its own account numbers. Most tests follow a row
 * from write through update and read to delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CALTAVIA.Entity;
using CALTAVIA.Servicer;
using Xunit;
using Info = System.SystemData_.ServerInfo;
using AccType = System.EnumData_.Table.T_L_TradeAccount.Type;
using OrderType = System.EnumData_.Table.T_L_OrderCommon.Type;

namespace CALTAVIA.Tests.Servicer;

/// <summary>
/// A temporary SQLite file with the schema the program's start creates.
/// </summary>
public class LocalDbFixture : IDisposable
{
    public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "caltavia-local-" + Guid.NewGuid().ToString("N") + ".db");

    public LocalDbFixture()
    {
        // The global path is set before EnsureSchema, so the schema is built in this file.
        Info.Database.Master_Local_Base_Biz = Path;
        LocalService.EnsureSchema();
    }

    public void Dispose()
    {
        // The service is closed first, so the SQLite file is no longer open when File.Delete runs.
        new LocalService().Close();
        File.Delete(Path);
    }
}

[Collection("Global")]
public class LocalServiceTests : IClassFixture<LocalDbFixture>
{
    private readonly ILocalService svc = new LocalService();
    private static string NewId() => Guid.NewGuid().ToString("N");

    /// <summary>
    /// The path is reset for every test because SystemDataTests, in the same Global collection,
    /// changes and restores this static setting; sharing the collection also keeps those tests from
    /// running alongside these.
    /// </summary>
    public LocalServiceTests(LocalDbFixture db) => Info.Database.Master_Local_Base_Biz = db.Path;

    [Fact]
    public void C1_PlatformWithServers_WrittenReadImportedPartiallyAndDeletedWithThem()
    {
        var plat = new T_L_Platform { PlatName = "Broker", CreateTime = DateTime.Now };
        // AddPlatform fills in PlatformId, which the later calls use; the update passes only that
        // id and a new name.
        Assert.True(svc.AddPlatform(plat).IsSucceed);
        Assert.True(svc.UpdatePlatform(new T_L_Platform { PlatformId = plat.PlatformId, PlatName = "Broker2" }).IsSucceed);
        Assert.Equal("Broker2", svc.GetPlatform(plat.PlatformId).Data.PlatName);

        T_L_PlatServer Srv(string id, string name) => new T_L_PlatServer { PlatServerId = id, ServerName = name };
        T_L_PlatSerDetail Det(string id, string srv, string host) => new T_L_PlatSerDetail { PlatSerDetailId = id, PlatServerId = srv, ServerHost = host, ServerPort = 443 };
        // The first import stores servers a and b, with details a1 and a2 under a and b1 under b.
        Assert.True(svc.ImportPlatServerPartial(plat.PlatformId, new List<T_L_PlatServer> { Srv("a", "A-Live"), Srv("b", "B-Live") },
            new List<T_L_PlatSerDetail> { Det("a1", "a", "h1"), Det("a2", "a", "h2"), Det("b1", "b", "h3"), Det("x1", "other", "h4") }).IsSucceed);
        // A is renamed, B dropped, C added; detail a2 dropped, a1 changed, x1 (not an incoming server's) never stored.
        var d1 = Det("a1", "a", "h1"); d1.MarkerID = "M";
        Assert.True(svc.ImportPlatServerPartial(plat.PlatformId, new List<T_L_PlatServer> { Srv("a", "A-Demo"), Srv("c", "C-Live") },
            new List<T_L_PlatSerDetail> { d1, Det("c1", "c", "h5") }).IsSucceed);

        var servers = svc.GetPlatServerList(plat.PlatformId).Data.OrderBy(s => s.PlatServerId).ToList();
        Assert.Equal(new[] { "a:A-Demo", "c:C-Live" }, servers.Select(s => s.PlatServerId + ":" + s.ServerName));
        // GetPlatServer finds c under the platform it was imported into.
        Assert.Equal(plat.PlatformId, svc.GetPlatServer("c").Data.PlatformId);
        Assert.Equal(new[] { "a1:M" }, svc.GetPlatSerDetailList("a").Data.Select(d => d.PlatSerDetailId + ":" + d.MarkerID));
        Assert.Empty(svc.GetPlatSerDetailList("other").Data);

        // Deleting a server also removes its details, and deleting the platform removes its
        // remaining servers and their details.
        Assert.True(svc.DelPlatServer("c").IsSucceed);
        Assert.Empty(svc.GetPlatSerDetailList("c").Data);
        Assert.True(svc.DelPlatform(plat.PlatformId).IsSucceed);
        Assert.Empty(svc.GetPlatServerList(plat.PlatformId).Data);
        Assert.Empty(svc.GetPlatSerDetailList("a").Data);
        // Reading a missing platform fails with the not-exist remark rather than returning empty
        // data.
        var gone = svc.GetPlatform(plat.PlatformId);
        Assert.False(gone.IsSucceed);
        Assert.Equal(Lang.Err_NotExistObject.GetDescription(), gone.Remark);
    }

    [Fact]
    public void C2_AccountWithRiskAndSymbols_StoredUpdatedAndDeleted()
    {
        var acc = new T_L_TradeAccount { TradeAccountId = NewId(), Account = 7001, TradePwd = "p", Type = (int)AccType.Follow };
        List<T_L_TradeAccountSymbol> Syms(params string[] s) => s.Select(x => new T_L_TradeAccountSymbol { TradeAccountId = acc.TradeAccountId, Account = 7001, Symbol = x }).ToList();
        // One call stores the account, a risk row keyed by account number 7001, and its symbol
        // list.
        Assert.True(svc.AddTradeAccountWithExSymbols(acc, new T_L_TradeAccountRisk { Account = 7001, LimitTakeProfit = 10.5m }, Syms("EURUSD", "GBPUSD")).IsSucceed);

        Assert.Equal(7001, svc.GetTradeAccount(acc.TradeAccountId).Data.Account);
        Assert.Contains(svc.GetTradeAccountList(AccType.Follow).Data, a => a.TradeAccountId == acc.TradeAccountId);
        Assert.Equal(10.5m, svc.GetTradeAccountRisk(7001).Data.LimitTakeProfit);
        Assert.Equal(2, svc.GetTradeAccountSymbolList(acc.TradeAccountId).Data.Count);

        // Two overloads: the first sets the three limits, a time and the status; the second also
        // sets the risk type, snapshot value and remark. StopFollow and OnMarginLevel read back as
        // the ints 1 and 2.
        Assert.True(svc.UpdateTradeAccountRisk(7001, 20m, 30m, 40m, DateTime.Now, System.EnumData_.Table.T_L_TradeAccountRisk.RiskStatus.StopFollow).IsSucceed);
        Assert.True(svc.UpdateTradeAccountRisk(7001, System.EnumData_.Table.T_L_TradeAccountRisk.RiskStatus.StopFollow, System.EnumData_.Table.T_L_TradeAccountRisk.RiskType.OnMarginLevel, DateTime.Now, 55m, "margin", 20m, 30m, 40m).IsSucceed);
        var risk = svc.GetTradeAccountRisk(7001).Data;
        Assert.Equal((20m, 30m, 40m, 1, 2, 55m, "margin"), (risk.LimitTakeProfit, risk.LimitStopLoss, risk.LimitMarginLevel, risk.RiskStatus, risk.RiskType, risk.Snap_Value, risk.Snap_Remark));

        Assert.True(svc.UpdateTradeAccountStatus(acc.TradeAccountId, System.EnumData_.Table.T_L_TradeAccount.InnerStatus.RUNNING, "ok", 900m, 1000m, DateTime.Now).IsSucceed);
        // Replaces the password and the whole symbol list: EURUSD and GBPUSD give way to XAUUSD
        // alone.
        Assert.True(svc.ExTradeAccountPwdWithExSymbols(acc.TradeAccountId, "p2", Syms("XAUUSD")).IsSucceed);
        var stored = svc.GetTradeAccount(acc.TradeAccountId).Data;
        // RUNNING reads back as InnerStatus 2; the remark, equity and balance come from the status
        // update.
        Assert.Equal((2, "ok", 900m, 1000m, "p2"), (stored.InnerStatus, stored.Remark, stored.Equity, stored.Balance, stored.TradePwd));
        Assert.Equal(new[] { "XAUUSD" }, svc.GetTradeAccountSymbolList(acc.TradeAccountId).Data.Select(s => s.Symbol));

        // Adding the account number again reuses its risk row.
        var again = new T_L_TradeAccount { TradeAccountId = NewId(), Account = 7001, Type = (int)AccType.Follow };
        Assert.True(svc.AddTradeAccountWithExSymbols(again, new T_L_TradeAccountRisk { Account = 7001, LimitTakeProfit = 1m }, new List<T_L_TradeAccountSymbol>()).IsSucceed);
        // Exactly one risk row for 7001 remains, now holding the second add's limit of 1.
        Assert.Equal(1m, Assert.Single(svc.GetTradeAccountRiskList().Data, r => r.Account == 7001).LimitTakeProfit);

        // The delete is given the account's type; afterwards reading the account fails.
        Assert.True(svc.DelTradeAccount(acc.TradeAccountId, AccType.Follow).IsSucceed);
        Assert.False(svc.GetTradeAccount(acc.TradeAccountId).IsSucceed);
    }

    [Fact]
    public void AFailingStep_RollsBackItsTransaction_AndTheMissingRowAnswersNotExist()
    {
        var acc = new T_L_TradeAccount { TradeAccountId = NewId(), Account = 7002 };
        var dup = new T_L_TradeAccountSymbol { TradeAccountSymbolId = NewId(), Symbol = "EURUSD" };
        // The same symbol object is listed twice, so both inserts carry one TradeAccountSymbolId,
        // the second fails, and the whole call fails with C_FAILED.
        var result = svc.AddTradeAccountWithExSymbols(acc, new T_L_TradeAccountRisk { Account = 7002 }, new List<T_L_TradeAccountSymbol> { dup, dup });

        Assert.False(result.IsSucceed);
        Assert.Equal(ResultCode.C_FAILED, result.code);
        // Nothing from the failed call remains, neither the account nor its risk row, so the
        // account, risk and symbol steps are undone together.
        var read = svc.GetTradeAccount(acc.TradeAccountId);
        Assert.False(read.IsSucceed);
        Assert.Equal(Lang.Err_NotExistObject.GetDescription(), read.Remark);
        Assert.False(svc.GetTradeAccountRisk(7002).IsSucceed);
        // An account type with no defined value gives an Err_NotExistType remark naming the type,
        // here the number 9.
        Assert.Equal(Lang.Err_NotExistType.GetDescription(new { type = (AccType)9 }), svc.GetTradeAccountBindListByAccount(1, (AccType)9).Remark);
        Assert.Contains("9", svc.GetTradeOrderCount((AccType)9).Remark);
    }

    [Fact]
    public void C3_Bindings_AndTheBoundSymbolJoin()
    {
        var srv = new T_L_PlatServer { PlatServerId = NewId(), ServerName = "S" };
        // The detail links marker EU to source marker 8001, the signal account's number.
        Assert.True(svc.ImportPlatServerPartial(NewId(), new List<T_L_PlatServer> { srv },
            new List<T_L_PlatSerDetail> { new T_L_PlatSerDetail { PlatServerId = srv.PlatServerId, MarkerID = "EU", SrcMarkerID = 8001 } }).IsSucceed);
        var sig = new T_L_TradeAccount { TradeAccountId = NewId(), Account = 8001, Type = (int)AccType.Signal, PlatServerId = srv.PlatServerId };
        // Typed Signal too: the signal join keeps the rows whose two accounts both have the type asked for.
        var fol = new T_L_TradeAccount { TradeAccountId = NewId(), Account = 8002, Type = (int)AccType.Signal };
        Assert.True(svc.AddTradeAccount(sig).IsSucceed);
        Assert.True(svc.AddTradeAccount(fol).IsSucceed);

        T_L_TradeAccountBind Bind() => new T_L_TradeAccountBind { TradeAccountBindId = "bind-" + fol.TradeAccountId, TradeAccountSignalId = sig.TradeAccountId, AccountSignal = 8001, TradeAccountFollowId = fol.TradeAccountId, AccountFollow = 8002 };
        T_L_TradeAccountBindSyb Syb(string marker) => new T_L_TradeAccountBindSyb { TradeAccountBindId = "bind-" + fol.TradeAccountId, TradeAccountSignalId = sig.TradeAccountId, TradeAccountFollowId = fol.TradeAccountId, SignalSymbol = "EURUSD", FollowSymbol = "EURUSD.m", MarkerID = marker };
        // The binding id is built from the follower id, so both saves address the same binding.
        Assert.True(svc.ExTradeAccountBind(fol.TradeAccountId, new List<T_L_TradeAccountBind> { Bind() }, new List<T_L_TradeAccountBindSyb> { Syb("GB") }).IsSucceed);
        // Saving again rebuilds the follower's bindings instead of adding to them.
        Assert.True(svc.ExTradeAccountBind(fol.TradeAccountId, new List<T_L_TradeAccountBind> { Bind() }, new List<T_L_TradeAccountBindSyb> { Syb("EU"), Syb("GB") }).IsSucceed);

        // The one binding is found from either side by id with the matching type; by account
        // number, 8002 shows only as a follower.
        Assert.Single(svc.GetTradeAccountBindList(sig.TradeAccountId, AccType.Signal).Data);
        Assert.Single(svc.GetTradeAccountBindList(fol.TradeAccountId, AccType.Follow).Data);
        Assert.Single(svc.GetTradeAccountBindListByAccount(8002, AccType.Follow).Data);
        Assert.Empty(svc.GetTradeAccountBindListByAccount(8002, AccType.Signal).Data);
        // Both symbol rows of the second save, EU and GB, are stored, and the first save's GB is
        // not kept beside them.
        Assert.Equal(2, svc.GetTradeAccountBindSymbolList("bind-" + fol.TradeAccountId).Data.Count);
        Assert.Equal(2, svc.GetTradeAccountBindSymbolAllList(fol.TradeAccountId, AccType.Follow).Data.Count);
        // The join keeps the symbol rows whose marker the signal account's server details hold.
        Assert.Equal("EU", Assert.Single(svc.GetTradeAccountBindSymbolAllList(sig.TradeAccountId, AccType.Signal).Data).MarkerID);

        // Deleting the signal account returns one entry in Data and also removes the binding and
        // its symbol rows.
        Assert.Single(svc.DelTradeAccount(sig.TradeAccountId, AccType.Signal).Data);
        Assert.Empty(svc.GetTradeAccountBindSymbolList("bind-" + fol.TradeAccountId).Data);
        Assert.Empty(svc.GetTradeAccountBindList(fol.TradeAccountId, AccType.Follow).Data);
    }

    [Fact]
    public void C4_SignalOrderAndItsFollowOrders_UpdatedMatchedAndCleared()
    {
        var sig = new T_L_OrderSignal { Account = 9001, Ticket = 11, Symbol = "EURUSD", Lots = 0.1m, Type = (int)OrderType.OPEN };
        // AddTradeOrder_Signal fills in OrderSignalId; the order can then be read by that id plus
        // ticket, or by account plus ticket.
        Assert.True(svc.AddTradeOrder_Signal(sig).IsSucceed);
        Assert.Equal(11, svc.GetTradeOrder_Signal(sig.OrderSignalId, 11).Data.Ticket);
        Assert.Equal(sig.OrderSignalId, svc.GetTradeOrder_Signal(9001, 11).Data.OrderSignalId);
        // Checked as at least one, since other tests write orders to the same file.
        Assert.True(svc.GetTradeOrderCount(AccType.Signal).Data >= 1);

        var fol = new T_L_OrderFollow { OrderSignalIdSrc = sig.OrderSignalId, AccountSrc = 9001, TicketSrc = 11, Account = 9002, Symbol = "EURUSD" };
        Assert.True(svc.AddTradeOrder_Follow(fol).IsSucceed);
        // The follow update's Data is 1; its arguments set ticket 21, open price 1.1 and status 3
        // on this row.
        var opened = svc.UpdateTradeOrder_Follow(fol.OrderFollowId, 21, 1.1m, DateTime.Now, 1L, 0m, 0m, 0m, null, DateTime.Now, 3, null, 3);
        Assert.Equal(1, opened.Data);

        var closeTime = new DateTime(2020, 1, 2, 3, 4, 5);
        Assert.Equal(1, svc.UpdateTradeOrder_Signal(sig.OrderSignalId, 1.2m, closeTime, 2L, (int)OrderType.CLOSE, 0m, 0m, 5m, 2, DateTime.Now, (int)OrderType.CLOSE).Data);
        // The match finds follow orders of account 9002 by source ticket 11 and carries the
        // follow's ticket, price and status with the signal's type and status set just above.
        var match = Assert.Single(svc.GetTradeOrderMatch_Follow(9002, 11).Data);
        Assert.Equal((21, 1.1m, 3, (int)OrderType.CLOSE, 3), (match.Ticket, match.OpenPrice, match.ExStatus, match.TypeSrc, match.ExStatusSrc));
        Assert.Equal((1.2m, closeTime, 2, 5m), (svc.GetTradeOrder_Signal(9001, 11).Data.ClosePrice, svc.GetTradeOrder_Signal(9001, 11).Data.CloseTime, svc.GetTradeOrder_Signal(9001, 11).Data.Sign, svc.GetTradeOrder_Signal(9001, 11).Data.Profit));

        Assert.True(svc.UpdateTradeOrder_Follow(fol.OrderFollowId, 1.3m, closeTime, 2L, (int)OrderType.CLOSE, 0m, 0m, 4m, null, DateTime.Now, 7, null, null).IsSucceed);
        Assert.Single(svc.GetTradeOrderList_Follow(9002, OrderType.CLOSE).Data);
        Assert.Single(svc.GetTradeOrderList_Signal(9001, OrderType.CLOSE).Data);
        // An unknown follow id makes the update fail.
        Assert.False(svc.UpdateTradeOrder_Follow("none", 1.3m, closeTime, 2L, 1, 0m, 0m, 4m, null, DateTime.Now, 7, null, null).IsSucceed);

        // Clearing with a date one day past the close time removes both the signal order and its
        // follow order.
        Assert.True(svc.ClearTradeOrder(closeTime.AddDays(1)).IsSucceed);
        Assert.Empty(svc.GetTradeOrderMatch_Follow(9002, 11).Data);
        Assert.False(svc.GetTradeOrder_Signal(9001, 11).IsSucceed);
    }

    [Fact]
    public async System.Threading.Tasks.Task C5_C6_SettingStoredAndRead_AsyncOnAThreadOfItsOwn()
    {
        var key = "k-" + NewId();
        // A key that was never written reads as a failure.
        Assert.False(svc.GetSysSetting(key).IsSucceed);
        Assert.True((await svc.UpdateSysSettingAsync(key, "v1", true)).IsSucceed);
        Assert.True(svc.UpdateSysSetting(key, "v2").IsSucceed);
        Assert.Equal("v2", (await svc.GetSysSettingAsync(key, false)).Data);
        // ThreadProbe records where GetSysSetting runs: with true the async read runs off the
        // thread pool, with false it runs on it.
        var probe = new ThreadProbe();
        Assert.Equal("v2", (await probe.GetSysSettingAsync(key, true)).Data);
        Assert.False(probe.OnPool);
        await probe.GetSysSettingAsync(key, false);
        Assert.True(probe.OnPool);
    }

    private class ThreadProbe : LocalService
    {
        /// <summary>
        /// Null until the overridden read runs, then true if it ran on a pool thread.
        /// </summary>
        public bool? OnPool;

        public override Result<string> GetSysSetting(string key)
        {
            OnPool = Thread.CurrentThread.IsThreadPoolThread;
            return base.GetSysSetting(key);
        }
    }

    [Fact]
    public async System.Threading.Tasks.Task C7_WrappersWorkThroughTheirDMethods()
    {
        var ls = new LocalService();
        var key = "cfg-" + NewId();
        // Each wrapper is awaited and then checked through the plain method that reads back what
        // it wrote.
        Assert.True((await ls.Insert_SetConfig(key, "on", true)).IsSucceed);
        Assert.Equal("on", ls.GetSysSetting(key).Data);

        var plat = new T_L_Platform { PlatName = "P" };
        Assert.True((await ls.Insert_Platform(plat)).IsSucceed);
        // Details may be null; the server is still stored under the platform.
        Assert.True((await ls.Insert_DataSource(plat.PlatformId, new List<T_L_PlatServer> { new T_L_PlatServer { ServerName = "X" } }, null)).IsSucceed);
        Assert.Equal("X", Assert.Single(ls.GetPlatServerList(plat.PlatformId).Data).ServerName);

        var acc = new T_L_TradeAccount { TradeAccountId = NewId(), Account = 9101 };
        Assert.True(ls.AddTradeAccount(acc).IsSucceed);
        // PAUSED reads back as InnerStatus 4, and the second argument to Insert_IDMap ends up in
        // TradePwd.
        Assert.True((await ls.Trade_AccountResultInsertAndUpdate(acc.TradeAccountId, System.EnumData_.Table.T_L_TradeAccount.InnerStatus.PAUSED, "paused", 5m, 6m, DateTime.Now)).IsSucceed);
        Assert.True((await ls.Insert_IDMap(acc.TradeAccountId, "new")).IsSucceed);
        var stored = ls.GetTradeAccount(acc.TradeAccountId).Data;
        Assert.Equal((4, "paused", 5m, "new"), (stored.InnerStatus, stored.Remark, stored.Equity, stored.TradePwd));

        var sig = new T_L_OrderSignal { Account = 9101, Ticket = 5 };
        ls.AddTradeOrder_Signal(sig);
        // Update_OrderSign reads the signal order by account and ticket; Insert_OrderSign with an
        // unknown id fails.
        Assert.Equal(sig.OrderSignalId, (await ls.Update_OrderSign(9101, 5)).Data.OrderSignalId);
        Assert.False((await ls.Insert_OrderSign("none", 5)).IsSucceed);
    }

    [Fact]
    public void C8_ConnectTests_AnswerSuccess()
    {
        // Both connection checks only need to report success.
        Assert.True(new TestService().ConnectTest().IsSucceed);
        Assert.True(CALTAVIA.Common.CommonCacheHelper.ConnectTest().IsSucceed);
    }
}
