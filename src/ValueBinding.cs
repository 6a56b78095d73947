/// <summary>
/// Reads one binding record from a stream in a fixed order: two 16-bit words (packed state, then
/// attributes), two type tokens (root, then record), then primary text, plus secondary text only
/// when HasBit512 is true.
/// </summary>
public sealed class ValueBinding : ControlBlock
{
    public static readonly RecordKind2[] DefaultCodes = new RecordKind2[] { (RecordKind2)5383 };

    private PrimitiveType root;

    public PrimitiveType GetRoot()
    {
        return root;
    }

    private void SetRoot(PrimitiveType value)
    {
        root = value;
    }

    public static ValueBinding Create(IBinaryStream stream, RecordKind2 kind)
    {
        ValueBinding binding = new ValueBinding();
        binding.SetContent(kind);
        binding.SetPackedState(stream.ReadUInt16());
        binding.SetAttributes((AttributeFlags)stream.ReadUInt16());
        // The stream carries no field markers, so these reads must stay in this order.
        binding.SetRoot(PrimitiveType.FromToken(stream));
        binding.SetRecord(PrimitiveType.FromToken(stream));
        binding.Primary = stream.ReadNativeText();
        if (binding.HasBit512())
        {
            binding.Secondary = stream.ReadNativeText();
        }
        return binding;
    }
}
