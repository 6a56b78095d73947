/*
 * Holds three unrelated helpers. EmitOperation encodes an instruction by writing one of two stored
 * operands and a register computed from the instruction state. DefineNode reports the define
 * command and takes its name from it. KnownGuids hands out seven fixed Guid values that are set
 * once in its static constructor.
 */
using System;

internal sealed class EmitOperation : Encoder
{
    private readonly Operand primary;
    private readonly Operand alternate;

    public EmitOperation(Operand primary, Operand alternate)
    {
        this.primary = primary;
        this.alternate = alternate;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        // Any flag bit inside InvalidMask marks the instruction invalid, but encoding goes on and
        // still writes its output.
        if ((state.Flags & instruction.InvalidMask) != 0u)
        {
            instruction.SetInvalid();
        }
        // The mode bit chooses both the operand and the register base: with Reg 2 and ExtraReg 8,
        // the written register is 63 in this branch and 47 in the other.
        if (((uint)state.Mode & instruction.ModeMask) != 0u)
        {
            writer.WriteOperand(alternate);
            writer.WriteRegister((Register2)(state.Reg + state.ExtraReg + 53u));
        }
        else
        {
            writer.WriteOperand(primary);
            writer.WriteRegister((Register2)(state.Reg + state.ExtraReg + 37u));
        }
        // A Mod value other than 3 also marks the instruction invalid, after the operand and
        // register have already been written.
        if (state.Mod != 3u)
        {
            instruction.SetInvalid();
        }
    }
}

internal sealed class DefineNode : ParameterizedCommand
{
    public override RuleRegistry.Command GetDescriptor()
    {
        return RuleRegistry.Command.define;
    }

    /// <summary>
    /// Name is the enum member's text, so it reads define.
    /// </summary>
    public override string Name => GetDescriptor().ToString();
}

public static class KnownGuids
{
    private static Guid firstId;
    private static Guid secondId;
    private static Guid thirdId;
    private static Guid fourthId;
    private static Guid fifthId;
    private static Guid sixthId;
    private static Guid seventhId;

    /// <summary>
    /// Runs once before the class is first used; after that the getters only read the fields, and
    /// because the setters are private nothing else changes them.
    /// </summary>
    static KnownGuids()
    {
        SetFirstId(new Guid("00000000-0000-0000-0000-000000000001"));
        SetSecondId(new Guid("00000000-0000-0000-0000-000000000002"));
        SetThirdId(new Guid("00000000-0000-0000-0000-000000000003"));
        SetFourthId(new Guid("00000000-0000-0000-0000-000000000004"));
        SetFifthId(new Guid("00000000-0000-0000-0000-000000000005"));
        SetSixthId(new Guid("00000000-0000-0000-0000-000000000006"));
        SetSeventhId(new Guid("00000000-0000-0000-0000-000000000007"));
    }

    public static Guid GetFirstId() => firstId;
    private static void SetFirstId(Guid value) => firstId = value;

    public static Guid GetSecondId() => secondId;
    private static void SetSecondId(Guid value) => secondId = value;

    public static Guid GetThirdId() => thirdId;
    private static void SetThirdId(Guid value) => thirdId = value;

    public static Guid GetFourthId() => fourthId;
    private static void SetFourthId(Guid value) => fourthId = value;

    public static Guid GetFifthId() => fifthId;
    private static void SetFifthId(Guid value) => fifthId = value;

    public static Guid GetSixthId() => sixthId;
    private static void SetSixthId(Guid value) => sixthId = value;

    public static Guid GetSeventhId() => seventhId;
    private static void SetSeventhId(Guid value) => seventhId = value;
}
