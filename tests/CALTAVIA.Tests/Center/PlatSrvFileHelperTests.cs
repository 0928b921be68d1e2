/*
 * Checks how PlatSrvFileHelper parses .srv server files. It reads the login and server name, then
 * the host, port and name of each server, and returns a code and description when a part is
 * missing. Read writes the given lines to a temporary file and parses it. The constructor stores a
 * center config whose single entry maps logins starting with 8 to the broker Broker.
 */
using System.IO;
using System.Text;
using CALTAVIA.Buffer.Cache;
using CALTAVIA.Center;
using CALTAVIA.Entity;
using CALTAVIA.Servicer;
using CALTAVIA.Tests.Servicer;
using Xunit;
using Info = System.SystemData_.ServerInfo;

namespace CALTAVIA.Tests.Center;

[Collection("Global")]
public class PlatSrvFileHelperTests : IClassFixture<LocalDbFixture>
{
    public PlatSrvFileHelperTests(LocalDbFixture db)
    {
        Info.Database.Master_Local_Base_Biz = db.Path;
        // Accounts starting with 8 belong to the broker "Broker".
        new LocalService().UpdateSysSetting(BuffLocalUtil.SysKey_CenterConfig, "[{\"SInt0\":1,\"SText3\":\"Broker\",\"SText4\":\"8\"}]");
    }

    static Result<D_SrvServerConfig> Read(params string[] lines)
    {
        var path = Path.Combine(Path.GetTempPath(), $"broker-{Guid.NewGuid():N}.srv");
        // Written as UTF-16 (Encoding.Unicode); the finally block deletes the file even when
        // parsing throws.
        File.WriteAllLines(path, lines, Encoding.Unicode);
        try
        {
            return PlatSrvFileHelper.GetSrvFileDataList(path, true, true);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void GetSrvFileDataList_ReadsTheServersOnceEach()
    {
        // The second ip entry repeats the first host and port under another name and is dropped,
        // so each server is read once.
        var r = Read("<login>812345</login>", "<Server>Broker-Demo01</Server>",
            "<ip>192.0.2.10:443 Broker-Live 1</ip>", "<ip>192.0.2.10:443 Broker-Live 1b</ip>", "<ip>198.51.100.7:443 Broker-Live 2</ip>");

        Assert.True(r.isSuccess);
        Assert.Equal(("Broker-Demo01", 812345L), (r.data.ServerName, r.data.AccountNo));
        Assert.Equal(new[] { ("192.0.2.10", "Broker-Live 1", 443), ("198.51.100.7", "Broker-Live 2", 443) },
            r.data.ServerDetailList.Select(d => (d.Host, d.ServerName, d.Port)));

        // An IP that starts another one is a server of its own.
        var near = Read("<login>812345</login>", "<ip>192.0.2.10:443 Broker-Live 1</ip>", "<ip>192.0.2.1:443 Broker-Live 2</ip>");
        Assert.Equal(new[] { ("192.0.2.10", "Broker-Live 1"), ("192.0.2.1", "Broker-Live 2") }, near.data.ServerDetailList.Select(d => (d.Host, d.ServerName)));

        // A dmzftt entry takes its port from a nested port tag; the asserted server name is the
        // broker name with a Demo suffix.
        var dmz = Read("<login>812345</login>", "<dmzftt>mt4.example.net<port>1950</port></dmzftt>");
        Assert.Equal(("Broker-Demo", "mt4.example.net", 1950), (dmz.data.ServerName, dmz.data.ServerDetailList.Single().Host, dmz.data.ServerDetailList.Single().Port));
    }

    [Theory]
    [InlineData("<Server>Broker-Demo01</Server>", ResultCode.Not_Data, "未找到服务器登录信息")]
    [InlineData("<login>abc</login>", ResultCode.Not_Data, "未找到服务器的登录帐号")]
    [InlineData("<login>712345</login>|<ip>192.0.2.10:443 X 1</ip>", ResultCode.C_FAILED, "Not_Data")]
    [InlineData("<login>812345</login>", ResultCode.Not_Data, "找不到服务器信息")]
    public void GetSrvFileDataList_RefusesEachMissingPart(string lines, ResultCode code, string desc)
    {
        // Each '|' separates file lines, letting one InlineData string hold several.
        var r = Read(lines.Split('|'));
        Assert.Equal((false, code, desc), (r.isSuccess, r.code, r.desc));
    }
}
