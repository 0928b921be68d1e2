/*
 * Checks the enum helpers: Remark reads the Description text and Sign reads the Affirm text, both
 * falling back to the member name when the attribute is absent.
 */
using System.ComponentModel;
using Xunit;

namespace CALTAVIA.Tests.Core;

public class EnumExtensionTests
{
    public enum Colour
    {
        [Description("红色"), Affirm("R_Sign")]
        Red = 1,
        Green = 5,
    }

    [Fact]
    public void Remark_Sign_FallBackToTheName_AndAllValueListsTheCodes()
    {
        Assert.Equal("红色", Colour.Red.Remark());
        Assert.Equal("R_Sign", Colour.Red.Sign());
        Assert.Equal("Green", Colour.Green.Remark());
        Assert.Equal("Green", Colour.Green.Sign());
        // Although it is called on Green, it lists every member's value, 1 then 5, so the result
        // depends on the type rather than the member.
        Assert.Equal(new List<int> { 1, 5 }, Colour.Green.AllValue());
    }
}
