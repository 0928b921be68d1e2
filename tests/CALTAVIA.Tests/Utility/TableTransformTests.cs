/*
 * Checks conversion between entity lists and DataTables, and EntityPropColMap_, which lists a
 * type's mapped properties with their column types and key marks and caches the result per type.
 */
using System.ComponentModel.DataAnnotations;
using System.Data;
using CALTAVIA.Entity;
using CALTAVIA.Infrastructure;
using Xunit;

namespace CALTAVIA.Tests.Utility;

public class TableTransformTests
{
    public class Row
    {
        [Key] public int Id { get; set; }
        public string Name { get; set; }
        public int? Score { get; set; } = -1;
        public DateTime At { get; set; }
        public string ReadOnly => Name;
    }

    [Fact]
    public void EntitiesToTableAndBack_ThroughToTableWithNew_AndToListWithNew()
    {
        var platforms = new List<T_L_Platform>
        {
            new T_L_Platform { PlatformId = "P1", PlatName = "MT4 Demo", CreateTime = new DateTime(2024, 1, 2, 3, 4, 5) },
            new T_L_Platform { PlatformId = "P2", PlatName = "MT4 Live", CreateTime = new DateTime(2024, 6, 7, 8, 9, 10) },
        };

        DataTable dt = platforms.ToTableWithNew();
        // Columns follow property declaration order and keep the property types.
        Assert.Equal(new[] { "PlatformId", "PlatName", "CreateTime" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Equal(typeof(DateTime), dt.Columns[2].DataType);

        Assert.Equal(platforms.Select(p => (p.PlatformId, p.PlatName, p.CreateTime)), dt.ToListWithNew<T_L_Platform>().Select(p => (p.PlatformId, p.PlatName, p.CreateTime)));
    }

    [Fact]
    public void PropertyMap_KeysNullablesAndCache()
    {
        var cols = EntityPropColMap_.Get(typeof(Row));
        // The get-only ReadOnly property is not listed, int? appears as int, and only Id, marked
        // [Key], is flagged as a key.
        Assert.Equal(new[] { ("Id", typeof(int), true), ("Name", typeof(string), false), ("Score", typeof(int), false), ("At", typeof(DateTime), false) },
            cols.Select(c => (c.Prop.Name, c.Prop_Type_Col, c.IsKeyMark)));
        // A second Get returns the same cached list, while nocache builds a new one.
        Assert.Same(cols, EntityPropColMap_.Get(typeof(Row)));
        Assert.NotSame(cols, EntityPropColMap_.Get(typeof(Row), nocache: true));
    }

    [Fact]
    public void ToTable_LeavesOutKeysAndIgnoredProps_NullsBecomeDBNull()
    {
        var rows = new[] { new Row { Id = 1, Name = "a", Score = null, At = new DateTime(2024, 1, 1) } };

        // ignoreKey drops Id and ignoreProps drops At, leaving Name and Score.
        Assert.Equal(new[] { "Name", "Score" }, rows.ToTableWithNew(ignoreKey: true, ignoreProps: new List<string> { "At" })
            .Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        DataTable dt = rows.ToTableWithNew();
        // A null Score is stored as DBNull.Value.
        Assert.Equal(DBNull.Value, dt.Rows[0]["Score"]);
    }

    [Fact]
    public void ToList_FillsPropertiesByColumnOrderNotName_ConvertsTypes_AndSkipsDBNullAndMissingColumns()
    {
        var dt = new DataTable();
        dt.Columns.Add("x", typeof(long));
        dt.Columns.Add("y", typeof(string));
        dt.Columns.Add("z", typeof(int));
        dt.Rows.Add(7L, "n", DBNull.Value);

        // Columns fill properties by position: x fills Id with long 7 converted to int, and y
        // fills Name. z is DBNull, so Score keeps its -1 initializer, and At has no fourth column,
        // so it stays default.
        var back = DataTableTransform.ToList<Row>(dt);
        Assert.Equal((7, "n", (int?)-1, default(DateTime)), (back[0].Id, back[0].Name, back[0].Score, back[0].At));
    }
}
