/*
 * Exercises PlatAccountHelper's login, disconnect and password encryption against the server
 * process of MT4ServerFixture, and its server-delay pass against a LocalDbFixture database.
 * ClosedPort supplies a loopback port with nothing listening, for servers that must fail. Live
 * builds a new detail for the fixture's server on each access. The delay test sits in a separate
 * class in the Global collection because it sets the process-wide database path.
 */
using System.Net;
using System.Net.Sockets;
using CALTAVIA.Center;
using CALTAVIA.Entity;
using CALTAVIA.Tests.Servicer;
using Xunit;

namespace CALTAVIA.Tests.Center;

public class PlatAccountHelperTests : IClassFixture<MT4ServerFixture>
{
    readonly MT4ServerFixture _server;

    public PlatAccountHelperTests(MT4ServerFixture server)
    {
        _server = server;
    }

    ServerDetail Live => new ServerDetail { ServerName = "Live 2", ServerHost = MT4ServerFixture.Host, ServerPort = _server.Port, Delay = 80 };

    internal static int ClosedPort()
    {
        // Port 0 lets the system assign a free port; stopping the listener leaves that port
        // unused, so connecting there is refused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public async Task TestLoginAccountAsync_TriesTheFastestServerFirstUntilOneLogsIn()
    {
        var dead = new ServerDetail { ServerName = "Dead 1", ServerHost = MT4ServerFixture.Host, ServerPort = ClosedPort(), Delay = 20 };
        var starts = new List<(int, int)>();

        // Live is listed first but has the larger Delay (80 against 20), and the results show the
        // dead server tried first. It fails, then Live logs in, and each attempt is reported as
        // (attempt, total).
        var login = await PlatAccountHelper.TestLoginAccountAsync(1001, "signal1001", new List<ServerDetail> { Live, dead }, 5, s => starts.Add(s), false);

        Assert.True(login.isSuccess);
        Assert.Equal(10000m, login.data.balance);
        Assert.Equal(new List<(string, bool)> { ("Dead 1", false), ("Live 2", true) }, login.data.be_success_list);
        Assert.Equal(new List<(int, int)> { (1, 2), (2, 2) }, starts);

        // The connected client; after TryDisConnectInner, polling up to 50 × 100 ms gives it time
        // to report the disconnect.
        var qc = login.data.qc!;
        PlatAccountHelper.TryDisConnectInner(qc, 10);
        for (int i = 0; i < 50 && qc.IsConnected; i++)
            await Task.Delay(100);
        Assert.False(qc.IsConnected);
    }

    [Fact]
    public async Task TestLoginAccountAsync_RefusesAWrongPasswordAndAnEmptyServerList()
    {
        var wrong = await PlatAccountHelper.TestLoginAccountAsync(1001, "wrong", new List<ServerDetail> { Live }, 5, null, false);
        Assert.False(wrong.isSuccess);
        Assert.Equal(ResultCode.All_Failed, wrong.code);
        // A failed attempt is still recorded by server name in be_success_list.
        Assert.Equal(new List<(string, bool)> { ("Live 2", false) }, wrong.data.be_success_list);

        // An empty server list is refused with its own code rather than All_Failed.
        var none = await PlatAccountHelper.TestLoginAccountAsync(1001, "signal1001", new List<ServerDetail>(), 5, null, false);
        Assert.Equal(ResultCode.ServerConfigEmpty, none.code);
    }

    [Fact]
    public void AccountPwd_RoundTrips_AndRefusesForeignText()
    {
        var encrypted = PlatAccountHelper.Encrypt_AccountPwd("signal1001");
        Assert.NotEqual("signal1001", encrypted.data);
        Assert.Equal("signal1001", PlatAccountHelper.Decrypt_AccountPwd(encrypted.data).data);
        // Written before the key setting was read as text: stored passwords still decrypt.
        Assert.Equal("signal1001", PlatAccountHelper.Decrypt_AccountPwd("cd52578c32a24efeHx7Lg6o3D+lwcg==").data);
        // Text not produced by Encrypt_AccountPwd must fail instead of yielding a password.
        Assert.False(PlatAccountHelper.Decrypt_AccountPwd("bm90IG91cnM=").isSuccess);
    }
}

[Collection("Global")]
public class PlatAccountHelperDelayTests : IClassFixture<LocalDbFixture>
{
    public PlatAccountHelperDelayTests(LocalDbFixture db)
    {
        // A process-wide setting, hence the Global collection.
        System.SystemData_.ServerInfo.Database.Master_Local_Base_Biz = db.Path;
    }

    [Fact]
    public async Task ExServerDelayAttach_CopiesGroupsWithADelay_AndRetestsTheOthers()
    {
        // Every detail points at a closed port, so any retest of a server cannot connect.
        T_L_PlatSerDetail Det(string id, string server, string name, bool delayed) =>
            new T_L_PlatSerDetail { PlatSerDetailId = id, PlatServerId = server, ServerName = name, IsHasDelay = delayed, ServerHost = MT4ServerFixture.Host, ServerPort = PlatAccountHelperTests.ClosedPort() };
        new CALTAVIA.Servicer.LocalService().ImportPlatServerPartial("p",
            new List<T_L_PlatServer> { new T_L_PlatServer { PlatServerId = "s1" }, new T_L_PlatServer { PlatServerId = "s2" } },
            new List<T_L_PlatSerDetail> { Det("d1", "s1", "Broker-Live 1", true), Det("d2", "s1", "Broker-Live 2", false), Det("d3", "s2", "Other-Demo 1", false) });
        var toUpdate = new List<T_L_PlatSerDetail>();
        var notices = new List<string>();

        // Server s1 already has a delayed detail, so d2 is marked delayed as well. s2 has none and
        // is the one server retested, giving a single 1-of-1 notice, and d3 is not added to
        // toUpdate.
        await PlatAccountHelper.ExServerDelayAttach(toUpdate, notices.Add);

        Assert.Equal(("d2", true), (toUpdate.Single().PlatSerDetailId, toUpdate.Single().IsHasDelay));
        Assert.Equal(new[] { "第[1/1]个服务器" }, notices);
    }
}
