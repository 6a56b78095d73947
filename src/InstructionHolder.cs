public class InstructionHolder : InstructionTrace
{
    private CodeWriter2 instruction;

    internal InstructionHolder(NativeMethods2.ContextState context, ulong thread)
        : base(context, thread)
    {
    }

    [System.ComponentModel.Browsable(false)]
    public override CodeWriter2 Instruction
    {
        get
        {
            return this.instruction;
        }
    }
    public override void Refresh()
    {
        this.instruction = AddressResolver.CreateJump((long)this.Address);
    }
}
