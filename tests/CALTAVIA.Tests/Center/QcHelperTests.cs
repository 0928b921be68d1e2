using CALTAVIA.Buffer.Cache;
using CALTAVIA.Center;
using CALTAVIA.Entity;
using TradingAPI.MT4Server;
using Xunit;

namespace CALTAVIA.Tests.Center;

[Collection("Global")]
public class QcHelperTests : IClassFixture<MT4ServerFixture>
{
    readonly MT4ServerFixture _server;

    public QcHelperTests(MT4ServerFixture server)
    {
        _server = server;
    }

    async Task<QuoteClientReal> LoginAsync(int account, string password)
    {
        var login = await PlatAccountHelper.TestLoginAccountAsync(account, password,
            new List<ServerDetail> { new ServerDetail { ServerName = "Demo 1", ServerHost = MT4ServerFixture.Host, ServerPort = _server.Port } }, 1, null, false);
        Assert.True(login.isSuccess, login.desc);
        return login.data.qc!;
    }

    [Fact]
    public async Task OrderOpenedModifiedClosed_AndFetchedWithItsComment()
    {
        var qc = await LoginAsync(2001, "follow2001");
        try
        {
            Assert.Equal(QcHelper.OnLineStatus.ONLINE, QcHelper.CheckOnlineStatus(qc));
            Assert.True(QcHelper.BeTradeTime_Symbol(qc, qc.ServerTime, "EURUSD"));
            Assert.Equal(0.23m, QcHelper.GetCorrectLots_Open(qc, "EURUSD", 0.237m));

            var comment = QcHelper.GenerateComment("c", 1001, 4321, 3, '+');
            var open = QcHelper.OpenOrder(qc, "EURUSD", Op.Buy, 0.1, comment);
            Assert.True(open.isSuccess);
            var ticket = int.Parse(open.data.ticket);

            var modified = QcHelper.ModifyOpenOrder(qc, ticket, "EURUSD", Op.Buy, 0.1, 0, 1.0, 2.0);
            Assert.Equal(1.0, modified.data.order.StopLoss);

            var held = QcHelper.GetOpenOrders_All(qc).Single(o => o.Ticket == ticket);
            var mask = int.Parse(BuffConfigUtil.SdkConfig.AccountMask(1001, 4));
            Assert.Equal((true, (int?)3, (int?)mask, (int?)4321, (char?)'+'), QcHelper.ParseComment(held.Comment));
            held.OpenPrice = qc.Symbols["EURUSD"].Bid * 2;
            Assert.True(QcHelper.GetOrderProfitPoint(qc, held) < 0);

            Assert.True(QcHelper.CloseOrder(qc, "EURUSD", ticket, 0.1, true).isSuccess);
            Assert.Contains(QcHelper.GetCloseOrders_All(qc, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1)), o => o.Ticket == ticket);
            var again = QcHelper.CloseOrder(qc, "EURUSD", ticket, 0.1, false);
            Assert.False(again.isSuccess);
            Assert.Equal(ResultCode.C_ORDER_CLOSE_QC_ERROR, again.code);

            // A lasting refusal is answered after one re-send of the data, not retried for ever.
            T Answered<T>(Func<T> call) { var t = Task.Run(call); Assert.True(t.Wait(20000), "no answer"); return t.Result; }
            var refused = Answered(() => QcHelper.OpenOrder(qc, "EURUSD", Op.Buy, 0.001, comment));
            Assert.Equal((false, "Invalid volume"), (refused.isSuccess, refused.data.ticket));
            Assert.False(Answered(() => QcHelper.CloseOrder(qc, "EURUSD", ticket, 0.1, true)).isSuccess);
        }
        finally
        {
            qc.Disconnect();
        }
    }

    [Fact]
    public async Task OpenOrder_OnALostConnection_RecordsTheErrorAfterOneRetry()
    {
        var qc = await LoginAsync(2002, "follow2002");
        qc.Disconnect();

        var open = QcHelper.OpenOrder(qc, "EURUSD", Op.Sell, 0.1, "x");

        Assert.False(open.isSuccess);
        Assert.Equal(ResultCode.ServerError, open.code);
        Assert.Equal("Not connected", open.data.ticket);
    }

    [Theory]
    [InlineData(0.3, 5, 1, 0.4)]      // minimum >= 2: rounded count of minimums
    [InlineData(0.3, 0.01, 0.01, 0.3)] // whole steps above the minimum, counted without a float slip
    [InlineData(0.05, 0.1, 0.1, 0.1)] // below the minimum: the minimum
    [InlineData(2.5, 1, 1, 3)]         // step 1 or more: rounded up to whole steps
    public void GetCorrectLots_Open_NormalisesLots(double lots, double min, double step, double expected)
    {
        Assert.Equal((decimal)expected, QcHelper.GetCorrectLots_Open((decimal)lots, (decimal)min, (decimal)step));
    }

    [Theory]
    [InlineData("", "2024-06-05 23:55", true)]
    [InlineData("Monday 23:50:00-Sunday 23:59:59", "2024-06-05 23:55", false)] // daily window
    [InlineData("Monday 23:50:00-Sunday 23:59:59", "2024-06-05 12:00", true)]
    [InlineData("Wednesday 10:00:00-Wednesday 12:30:00", "2024-06-05 11:15", false)] // same-day window
    [InlineData("Wednesday 10:00:00-Wednesday 12:30:00", "2024-06-06 11:15", true)]  // on its own day only
    [InlineData("Wednesday 09:50:00-Wednesday 10:10:00", "2024-06-05 12:00", true)]  // times compared whole
    [InlineData("Friday 22:00:00-Saturday 02:00:00", "2024-06-07 23:00", false)] // ends tomorrow: applies on Friday
    [InlineData("Friday 22:00:00-Saturday 02:00:00", "2024-06-06 23:00", true)]
    [InlineData("Friday 22:00:00-Saturday 02:00:00", "2024-05-31 23:00", false)] // ends in the next month
    [InlineData("Friday 22:00:00-Saturday 02:00:00", "2024-06-07 12:00", true)]  // starts today, not yesterday
    [InlineData("Saturday 22:00:00-Sunday 02:00:00", "2024-06-08 23:00", false)] // Sunday follows Saturday
    public void BeTradeTime_ChecksTheInvalidWindows(string windows, string serverTime, bool expected)
    {
        var saved = BuffConfigUtil.SdkConfig;
        BuffConfigUtil.SdkConfig = new SdkConfig { OrderMarketInvalidTimes = TimeInfo.ParseList(windows) };
        try
        {
            Assert.Equal(expected, QcHelper.BeTradeTime(DateTime.Parse(serverTime)));
        }
        finally
        {
            BuffConfigUtil.SdkConfig = saved;
        }
    }

    [Theory]
    [InlineData(null, false, null)]
    [InlineData("from #123", false, null)]
    [InlineData("3.IB+.1234.99,+", false, null)]
    [InlineData("IB+3.c.1234.99", false, null)]
    [InlineData("IB+0.c.1234.99,+", false, null)]
    [InlineData("IB-7.c.1234.99,-", true, 7)]
    [InlineData("IB+3.c.0.99,+", true, 3)] // a mask of 0 (account 9183, salt 260817)
    public void ParseComment_TakesOnlyItsOwnForm(string comment, bool status, int? no)
    {
        var parsed = QcHelper.ParseComment(comment);
        Assert.Equal((status, no), (parsed.status, parsed.no));
    }
}
