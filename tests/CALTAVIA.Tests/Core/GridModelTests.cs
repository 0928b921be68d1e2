/*
 * Tests paging on GridModel and the shallow clone on entities. The page count is derived from
 * TotalCount and PageSize, and Package fills Extension from PageData, either unchanged or mapped
 * through a selector.
 */
using CALTAVIA.Entity;
using CALTAVIA.Entity.DbModel;
using Xunit;

namespace CALTAVIA.Tests.Core;

public class GridModelTests
{
    [Fact]
    public void Pages_RoundUp_Package_CopiesOrSelectsTheRows_AndASizeOfZeroThrows()
    {
        var grid = new GridModel<int> { PageIndex = 0, PageSize = 10, TotalCount = 25, PageData = new[] { 1, 2, 3 } };
        // 25 rows at 10 per page gives 2.5 pages, rounded up to 3.
        Assert.Equal(3, grid.pages);
        Assert.Equal(25, grid.total);

        grid.Package();
        Assert.Equal(new List<int> { 1, 2, 3 }, grid.Extension);
        grid.Package(x => x * 10);
        Assert.Equal(new List<object> { 10, 20, 30 }, grid.Extension);

        grid.PageSize = 0;
        // xUnit's Throws requires the exact type, so a PageSize of zero must raise a plain
        // Exception.
        Assert.Throws<Exception>(() => grid.pages);
    }

    [Fact]
    public void CloneShallowBack_GivesANewEntityWithTheSameValues()
    {
        var log = new T_Log { LogGuid = Guid.NewGuid(), Title = "t", Level = 4, Detail = "d" };
        var copy = log.CloneShallowBack_();

        Assert.NotSame(log, copy);
        Assert.Equal((log.LogGuid, "t", 4, "d", log.CreateTime), (copy.LogGuid, copy.Title, copy.Level, copy.Detail, copy.CreateTime));
        // The source keeps its old title, showing that the copy is a separate object.
        copy.Title = "changed";
        Assert.Equal("t", log.Title);
    }
}
