using CALTAVIA.Center;
using Xunit;

namespace CALTAVIA.Tests.Center;

public class QuoteClientMapTests
{
    [Fact]
    public void Map_AddsReadsListsAndDeletes_FromManyThreads()
    {
        var map = new QuoteClientMap();
        var qc = new QuoteClientReal();
        Assert.Equal(1, map.AddOrSet(7, new QuoteClientReal()));
        Assert.Equal(0, map.AddOrSet(7, qc));
        Assert.True(map.TryGet(7, out var found));
        Assert.Same(qc, found);

        Parallel.For(100, 200, i => map.AddOrSet(i, new QuoteClientReal()));
        Assert.Equal(101, map.ListAll().Count);

        map.Delete(7);
        Assert.False(map.Exist(7));
        Assert.False(map.TryGet(7, out _));
        Assert.True(map.Exist(150));
    }
}
