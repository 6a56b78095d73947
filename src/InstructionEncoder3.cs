internal abstract class InstructionEncoder3
{
    public abstract void EncodeInstruction(ProfileSettings settings, in CodeWriter2 writer, out EncodingInfo info);

    protected static int GetSizeInBytes(MemoryMode _newOprand)
    {
        return _newOprand switch
        {
            MemoryMode.F32 => 16,
            MemoryMode.F64 => 32,
            MemoryMode.F128 => 64,
            _ => 0,
        };
    }
}
