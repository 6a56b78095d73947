/// <summary>
/// Builds EncodingInfo from the descriptor made from the constructor's key, the writer and a
/// default BlockKind, then sets the opcode to 249.
/// </summary>
internal sealed class SourceBuilder : InstructionEncoder3
{
    private readonly KeyDescriptor _descriptor;

    public SourceBuilder(string key)
    {
        _descriptor = new KeyDescriptor(key);
    }

    public override void EncodeInstruction(ProfileSettings settings, in CodeWriter2 writer, out EncodingInfo info)
    {
        info = new EncodingInfo(_descriptor, in writer, default(BlockKind));
        info.OpCode = 249;
    }
}
