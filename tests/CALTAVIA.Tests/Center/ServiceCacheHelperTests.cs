using CALTAVIA.Center;
using CALTAVIA.Entity;
using CALTAVIA.Servicer;
using CALTAVIA.Tests.Servicer;
using Xunit;
using Info = System.SystemData_.ServerInfo;

namespace CALTAVIA.Tests.Center;

[Collection("Global")]
public class ServiceCacheHelperTests : IClassFixture<LocalDbFixture>
{
    readonly ILocalService _svc = new LocalService();

    public ServiceCacheHelperTests(LocalDbFixture db)
    {
        Info.Database.Master_Local_Base_Biz = db.Path;
    }

    [Fact]
    public async Task Search_ReadsThroughTheServiceAndCaches_AbandonDropsTheEntry()
    {
        var key = "limit-" + Guid.NewGuid().ToString("N");
        Assert.False((await ServiceCacheHelper.Search_SysSettingAsync<int>(key, false)).isSuccess);
        _svc.UpdateSysSetting(key, "42");
        Assert.Equal(42, (await ServiceCacheHelper.Search_SysSettingAsync<int>(key, false)).data);

        _svc.UpdateSysSetting(key, "43");
        Assert.Equal(42, (await ServiceCacheHelper.Search_SysSettingAsync<int>(key, true)).data);
        Assert.Equal(true, ServiceCacheHelper.Abandon_SysSetting(key).data);
        Assert.Equal(43, (await ServiceCacheHelper.Search_SysSettingAsync<int>(key, false)).data);

        var serverId = Guid.NewGuid().ToString("N");
        _svc.ImportPlatServerPartial("p", new List<T_L_PlatServer> { new T_L_PlatServer { PlatServerId = serverId, ServerName = "Broker-Live" } },
            new List<T_L_PlatSerDetail> { new T_L_PlatSerDetail { PlatSerDetailId = serverId + "1", PlatServerId = serverId, ServerHost = "h1" } });
        var details = await Task.WhenAll(Enumerable.Range(0, 4).Select(_ => ServiceCacheHelper.Search_ServerAsync(serverId, true)));
        Assert.All(details, d => Assert.Equal("h1", d.data.Single().ServerHost));
    }
}
