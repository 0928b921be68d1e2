/*
 * Checks MapTo, which builds a new object of the target type from a source by matching member
 * names, maps collections element by element, and maps null to null.
 */
using CALTAVIA.Entity;
using Xunit;

namespace CALTAVIA.Tests.Utility;

public class ObjectMapperTests
{
    public class PlatformView
    {
        public string PlatformId { get; set; }
        public string PlatName { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// This property has no counterpart in T_L_Platform, so it keeps this initializer after
        /// mapping.
        /// </summary>
        public string Note { get; set; } = "kept";
    }

    [Fact]
    public void MapTo_CopiesSameNamedMembersIntoANewObject()
    {
        var src = new T_L_Platform { PlatformId = "P1", PlatName = "MT4", CreateTime = new DateTime(2024, 1, 2) };

        var view = src.MapTo<PlatformView>();
        Assert.Equal(("P1", "MT4", src.CreateTime, "kept"), (view.PlatformId, view.PlatName, view.CreateTime, view.Note));

        var copy = src.MapTo<T_L_Platform>();
        Assert.NotSame(src, copy);
        Assert.Equal((src.PlatformId, src.PlatName, src.CreateTime), (copy.PlatformId, copy.PlatName, copy.CreateTime));
    }

    [Fact]
    public void MapTo_MapsCollectionsByTheirElements_AndNullToDefault()
    {
        var list = new[] { new T_L_Platform { PlatformId = "A" }, new T_L_Platform { PlatformId = "B" } };

        // An array maps to a list with one view per element, in the same order.
        Assert.Equal(new[] { "A", "B" }, list.MapTo<List<PlatformView>>().Select(v => v.PlatformId));
        Assert.Null(((object)null).MapTo<PlatformView>());
    }
}
