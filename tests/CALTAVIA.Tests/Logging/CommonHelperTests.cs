using CALTAVIA.Entity;
using Xunit;

namespace CALTAVIA.Tests.Logging;

public class CommonHelperTests
{
    [Fact]
    public void CliParseResult_RendersStatusCodeLabelRemarkAndData()
    {
        Assert.Equal("[Success] C_SUCCESS(操作成功)", CommonHelper.CliParseResult(new Result<string>(true, ResultCode.C_SUCCESS)));
        Assert.Equal("[Error] C_PASSWORD_ERROR(密码错误): account 7 => {\"Item1\":7,\"Item2\":\"<b>\"}",
            CommonHelper.CliParseResult(new Result<Tuple<int, string>>("account 7", ResultCode.C_PASSWORD_ERROR, Tuple.Create(7, "<b>"))));
        Assert.Equal("[Error] custom", CommonHelper.CliParseResult(new Result<object> { Status = false, Code = "custom" }));
    }

    [Fact]
    public void Logger_IsOneInstance_AndTheCacheStoresKeepWhatIsSet()
    {
        Assert.Same(CommonHelper.Logger, CommonHelper.Logger);

        CommonHelper.cacheMemory.Set("cal-d6", 5, TimeSpan.FromMinutes(1));
        Assert.True(CommonHelper.cacheMemory.TryGet("cal-d6", out int five) && five == 5);
        CommonHelper.cacheMemory.Set("cal-d6-gone", 1, TimeSpan.Zero);
        Assert.False(CommonHelper.cacheMemory.TryGet("cal-d6-gone", out int _));

        var made = CommonHelper.cacheInstance.GetOrAdd("cal-d6", () => new object());
        Assert.Same(made, CommonHelper.cacheInstance.GetOrAdd("cal-d6", () => new object()));
        Assert.True(CommonHelper.cacheInstance.Remove("cal-d6"));
    }
}
