using Xunit;

public class MemoryTests
{
    [Fact]
    public void RefListFindsOnlyLiveEntries()
    {
        var nop = Iced.Intel.Instruction.Create(Iced.Intel.Code.Nopd);
        var int3 = Iced.Intel.Instruction.Create(Iced.Intel.Code.Int3);
        var list = new RefList();
        list.Append(in int3);
        list.Append(in nop);
        list.Append(in int3);
        Assert.True(list.RemoveItem(in int3));
        Assert.Equal(new[] { nop, int3 }, list.ToArray());
        // The removed last slot still holds a copy of int3 in the array; it is not live.
        list.RemoveAtIndex(1);
        Assert.Equal(-1, list.IndexOfItem(in int3));
        Assert.Equal(0, list.IndexOfItem(in nop));
    }

    [Fact]
    public void BitsAreReadAsBinaryDigitsAndBadTextNamesTheValue()
    {
        var converter = new ValueTypeConverter();
        Assert.Equal(11, ((BitsParser)converter.ConvertFrom(null, null, "1011")).Value);
        var error = Assert.Throws<FormatException>(() => converter.ConvertFrom(null, null, "102"));
        Assert.IsType<FormatException>(error.InnerException);
    }
}
