using Xunit;

public class HidTests
{
    // A mouse report descriptor fragment: Usage Page (Generic Desktop), Usage (Mouse),
    // Collection (Application), Logical Minimum (-127), Logical Maximum (127), Report Size (8),
    // Report Count (3), Input (Data, Var, Rel), End Collection.
    private static readonly byte[] Descriptor = { 0x05, 0x01, 0x09, 0x02, 0xA1, 0x01, 0x15, 0x81, 0x25, 0x7F, 0x75, 0x08, 0x95, 0x03, 0x81, 0x06, 0xC0 };

    [Fact]
    public void PackedValueEncoderDecodesHidReportDescriptorItems()
    {
        PackedValueEncoder[] items = PackedValueEncoder.DecodeAll(Descriptor, 0, Descriptor.Length).ToArray();

        Assert.Equal(9, items.Length);
        Assert.Equal(EncodedType.Argument, items[0].GetValueType());
        Assert.Equal(ArgumentKind.UsagePage, items[0].GetAzvExtra());
        Assert.Equal(1u, items[0].ReadUnsigned());
        Assert.Equal(EncodedType.Element, items[1].GetValueType());
        Assert.Equal(ElementKind3.Usage, items[1].GetIwExtra());
        Assert.Equal(LeadType.Collection, items[2].GetLfExtra());
        Assert.Equal(-127, items[3].ReadInt());
        Assert.Equal(127, items[4].ReadInt());
        Assert.Equal(ArgumentKind.ReportCount, items[6].GetAzvExtra());
        Assert.Equal(LeadType.Input, items[7].GetLfExtra());
        Assert.Equal(6u, items[7].ReadUnsigned());
        Assert.Equal(LeadType.EndCollection, items[8].GetLfExtra());
        Assert.Equal(0, items[8].PayloadCount());
    }

    [Fact]
    public void PackedValueEncoderEncodesDecodedItemsBackToTheSameBytes()
    {
        List<byte> output = new List<byte>();

        PackedValueEncoder.EncodeAll(PackedValueEncoder.DecodeAll(Descriptor, 0, Descriptor.Length), output);

        Assert.Equal(Descriptor, output.ToArray());
    }
}
