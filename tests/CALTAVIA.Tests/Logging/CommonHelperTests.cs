/*
 * CliParseResult renders a Result as "[Success]" or "[Error]", the code with its label in
 * brackets, then ": remark => data as JSON" when given; a code without a label appears bare.
 */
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
}
