/*
 * Checks the relaxed JSON helpers and the DateTimeParse_ date parser. Serializing writes dates as
 * text and drops null members. Reading accepts formatted, null, empty and Unix-millisecond dates,
 * and the dictionary helpers build objects or arrays with optional indentation and HTML escaping.
 */
using Xunit;

namespace CALTAVIA.Tests.Utility;

public class JsonMapperTests
{
    public class Sample
    {
        public string Name { get; set; }
        public DateTime At { get; set; }
        public DateTime? Until { get; set; }
        public DateTime? Never { get; set; }
    }

    /// <summary>
    /// Unix time 1700000000000 ms converted to local time, the value each numeric date form is
    /// expected to give.
    /// </summary>
    private static readonly DateTime Epoch1700 = DateTimeOffset.FromUnixTimeMilliseconds(1700000000000).LocalDateTime;

    [Fact]
    public void SerializeRelaxed_WritesDatesInTheirFormat_OmitsNulls_KeepsHtml_AndDeserializeRelaxedReadsItBack()
    {
        var src = new Sample { Name = "<b>账户</b>", At = new DateTime(2024, 5, 6, 7, 8, 9), Until = new DateTime(2024, 12, 31, 23, 59, 59) };

        string json = src.SerializeRelaxed();
        // Never is null and absent from the output, and the tags and non-ASCII text stay
        // unescaped.
        Assert.Equal("{\"Name\":\"<b>账户</b>\",\"At\":\"2024-05-06 07:08:09\",\"Until\":\"2024-12-31 23:59:59\"}", json);

        var back = json.DeserializeRelaxed<Sample>();
        Assert.Equal((src.Name, src.At, src.Until, (DateTime?)null), (back.Name, back.At, back.Until, back.Never));
    }

    [Theory]
    [InlineData("{\"At\":null,\"Until\":null}", false)]
    [InlineData("{\"Until\":\"\"}", false)]
    [InlineData("{\"At\":\"/Date(1700000000000+0800)/\",\"Until\":1700000000000}", true)]
    public void NullOrEmptyDatesReadAsDefaultOrNull_NumericDatesAsUnixMilliseconds(string json, bool numeric)
    {
        var back = json.DeserializeRelaxed<Sample>();
        // A null or empty date leaves At at its default and Until null; the /Date(...)/ form with
        // a +0800 suffix yields the same instant as the bare number.
        Assert.Equal(numeric ? Epoch1700 : default, back.At);
        Assert.Equal(numeric ? Epoch1700 : null, back.Until);
    }

    [Fact]
    public void StringToTime_TakesFormattedAndNumericDates_AndRefusesOtherText()
    {
        string[] srcs = { "2024-05-06 07:08:09", "2024-05-06T07:08:09", "/Date(1700000000000)/", "1700000000000" };
        // Both the space and the T separator are read, and /Date(ms)/ and bare digits both count
        // as Unix milliseconds.
        Assert.Equal(new[] { new DateTime(2024, 5, 6, 7, 8, 9), new DateTime(2024, 5, 6, 7, 8, 9), Epoch1700, Epoch1700 },
            srcs.Select(s => DateTimeParse_.StringToTime(ref s)));
        string bad = "not a date";
        Assert.Throws<FormatException>(() => DateTimeParse_.StringToTime(ref bad));
    }

    [Fact]
    public void GenJsonClass_GivesAnObject_GenJsonArray_OneObjectPerEntry_WithLinesAndHtmlAsAsked()
    {
        var dic = new Dictionary<string, string> { ["a"] = "1", ["b"] = "<i>" };

        Assert.Equal("{\"a\":\"1\",\"b\":\"<i>\"}", DicToJsonMapper_.GenJsonClass(dic, false, true));
        Assert.Equal("[{\"a\":\"1\"},{\"b\":\"<i>\"}]", DicToJsonMapper_.GenJsonArray(dic, false, true));
        Assert.Equal("{\"a\":\"1\",\"b\":\"\\u003Ci\\u003E\"}", DicToJsonMapper_.GenJsonClass(dic, false, false));
        // Indented output uses two spaces, and line endings are normalized so the check holds on
        // any platform.
        Assert.Equal(new[] { "{", "  \"a\": \"1\",", "  \"b\": \"<i>\"", "}" },
            DicToJsonMapper_.GenJsonClass(dic, true, true).Replace("\r\n", "\n").Split('\n'));
    }
}
