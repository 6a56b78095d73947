/// <summary>
/// Turns the byte-pattern text in EncodedData into bytes: the parsed nullable bytes are trimmed
/// into AlignmentBytes when encoding.
/// </summary>
internal sealed class EncodedValue : ScanOptionsBase
{
    public string EncodedData;

    private ValueKind valueType;

    public override ValueKind ValueType
    {
        get { return valueType; }
        set { valueType = value; }
    }

    public override void ApplyValues()
    {
        byte?[] pattern = BytePatternUtilities.ParseBytePattern(EncodedData);
        Pattern = ArrayTrimExtensions.TrimNullableBytes(pattern);
    }
}
