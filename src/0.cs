using System;
using System.Windows;
using System.Windows.Controls;

public class InstructionHolder : InstructionTrace
{
    private CodeWriter2 instruction;
    [System.ComponentModel.Browsable(false)]
    public override CodeWriter2 Instruction
    {
        get
        {
            return this.instruction;
        }
    }
    public override void Assemble()
    {
        this.instruction = AddressResolver.CreateJump((long)this.Address);
    }
}

public sealed class GridNaming
{
    public static readonly DependencyProperty NameProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105037097), typeof(string), typeof(GridNaming), new PropertyMetadata(null));
    public static readonly DependencyProperty RowNameProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105071518), typeof(string), typeof(GridNaming), new PropertyMetadata(null, new PropertyChangedCallback(GridNaming.OnRowNameChanged)));
    public static readonly DependencyProperty ColumnNameProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105071528), typeof(string), typeof(GridNaming), new PropertyMetadata(null, new PropertyChangedCallback(GridNaming.OnColumnNameChanged)));
    public static void SetName(DependencyObject target, string value)
    {
        target.SetValue(GridNaming.NameProperty, value);
    }
    public static string GetName(DependencyObject target)
    {
        return (string)target.GetValue(GridNaming.NameProperty);
    }
    private static void OnRowNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        bool notElement = !(target is FrameworkElement);
        if (notElement)
        {
            return;
        }
        FrameworkElement element = target as FrameworkElement;
        bool noElement = element == null;
        if (noElement)
        {
            return;
        }
        string rowName = e.NewValue as string;
        bool noName = rowName == null;
        if (noName)
        {
            return;
        }
        bool emptyName = string.IsNullOrEmpty(rowName);
        if (emptyName)
        {
            return;
        }
        Grid grid = element.Parent as Grid;
        bool noGrid = grid == null;
        if (!noGrid)
        {
            for (int i = 0; i < grid.RowDefinitions.Count; i++)
            {
                string text = GridNaming.GetName(grid.RowDefinitions[i]);
                bool matches = !string.IsNullOrEmpty(text) && text.Equals(rowName, StringComparison.Ordinal);
                if (matches)
                {
                    Grid.SetRow(element, i);
                    break;
                }
            }
        }
    }
    public static void SetRowName(DependencyObject target, string value)
    {
        target.SetValue(GridNaming.RowNameProperty, value);
    }
    public static string GetRowName(DependencyObject target)
    {
        return (string)target.GetValue(GridNaming.RowNameProperty);
    }
    private static void OnColumnNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        bool notElement = !(target is FrameworkElement);
        if (notElement)
        {
            return;
        }
        FrameworkElement element = target as FrameworkElement;
        bool noElement = element == null;
        if (noElement)
        {
            return;
        }
        string columnName = e.NewValue as string;
        bool noName = columnName == null;
        if (noName)
        {
            return;
        }
        bool emptyName = string.IsNullOrEmpty(columnName);
        if (emptyName)
        {
            return;
        }
        Grid grid = element.Parent as Grid;
        bool noGrid = grid == null;
        if (!noGrid)
        {
            for (int i = 0; i < grid.ColumnDefinitions.Count; i++)
            {
                string text = GridNaming.GetName(grid.ColumnDefinitions[i]);
                bool matches = !string.IsNullOrEmpty(text) && text.Equals(columnName, StringComparison.Ordinal);
                if (matches)
                {
                    Grid.SetColumn(element, i);
                    break;
                }
            }
        }
    }
    public static void SetColumnName(DependencyObject target, string value)
    {
        target.SetValue(GridNaming.ColumnNameProperty, value);
    }
    public static string GetColumnName(DependencyObject target)
    {
        return (string)target.GetValue(GridNaming.ColumnNameProperty);
    }
}

internal sealed class SelectOperandEncoder : Encoder
{
    private readonly Operand code32;
    private readonly Operand code64;

    public SelectOperandEncoder(Operand code32, Operand code64)
    {
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction decoder, ref CodeWriter2 instruction)
    {
        ref Instruction.InstructionState state = ref decoder.State;
        instruction.SetOp1Kind(OperandKind2.Memory);
        decoder.ReadMemoryOperand(ref instruction);
        bool isWide = (state.Flags & InstructionFlags.W) != 0;
        if (isWide)
        {
            instruction.SetCode(this.code64);
            instruction.SetOp0Register(Register2.RAX + (int)(state.Reg + state.ExtraRegisterBase));
        }
        else
        {
            instruction.SetCode(this.code32);
            instruction.SetOp0Register(Register2.EAX + (int)(state.Reg + state.ExtraRegisterBase));
        }
    }
}

internal sealed class RegisterOperandEncoder2 : Encoder
{
    private readonly Operand code32;
    private readonly Operand code64;

    private readonly Register2 baseRegister;

    public RegisterOperandEncoder2(Operand code32, Operand code64, Register2 baseRegister)
    {
        this.code32 = code32;
        this.code64 = code64;
        this.baseRegister = baseRegister;
    }

    public override void Encode(Instruction decoder, ref CodeWriter2 instruction)
    {
        ref Instruction.InstructionState state = ref decoder.State;
        bool is64BitMode = decoder.Is64BitMode;
        if (is64BitMode)
        {
            instruction.SetCode(this.code64);
            instruction.SetOp1Register(Register2.RAX + (int)(state.Rm + state.ExtraBaseRegisterBase));
        }
        else
        {
            instruction.SetCode(this.code32);
            instruction.SetOp1Register(Register2.EAX + (int)(state.Rm + state.ExtraBaseRegisterBase));
        }
        uint extraRegisterBase = state.ExtraRegisterBase;
        bool lockedCr8 = this.baseRegister == Register2.CR0 && extraRegisterBase == 0u && instruction.HasLockPrefix() && (decoder.Options & EmitFlags.NoLockMovCr) == 0;
        if (lockedCr8)
        {
            extraRegisterBase = 8u;
            instruction.ClearLockPrefix();
            state.Flags &= ~InstructionFlags.Lock;
        }
        int index = (int)(state.Reg + extraRegisterBase);
        bool checkInvalid = decoder.InvalidCheckMask != 0u;
        if (checkInvalid)
        {
            bool isControlRegister = this.baseRegister == Register2.CR0;
            if (isControlRegister)
            {
                bool invalidControl = index == 1 || (index != 8 && index >= 5);
                if (invalidControl)
                {
                    decoder.SetInvalidInstruction();
                }
            }
            else
            {
                bool invalidDebug = this.baseRegister == Register2.DR0 && index > 7;
                if (invalidDebug)
                {
                    decoder.SetInvalidInstruction();
                }
            }
        }
        instruction.SetOp0Register((Register2)(index + (int)this.baseRegister));
    }
}
internal sealed class AccumulatorOperandEncoder : Encoder
{
    private readonly Operand code32;
    private readonly Operand code64;

    public AccumulatorOperandEncoder(Operand code32, Operand code64)
    {
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction decoder, ref CodeWriter2 instruction)
    {
        ref Instruction.InstructionState state = ref decoder.State;
        Register2 baseRegister;
        bool is64BitMode = decoder.Is64BitMode;
        if (is64BitMode)
        {
            instruction.SetCode(this.code64);
            baseRegister = Register2.RAX;
        }
        else
        {
            instruction.SetCode(this.code32);
            baseRegister = Register2.EAX;
        }
        bool isRegisterForm = state.Mod == 3u;
        if (isRegisterForm)
        {
            instruction.SetOp1Register(baseRegister + (int)(state.Rm + state.ExtraBaseRegisterBase));
        }
        else
        {
            instruction.SetOp1Kind(OperandKind2.Memory);
            decoder.ReadMemoryOperand(ref instruction);
        }
        instruction.SetOp0Register(baseRegister + (int)(state.Reg + state.ExtraRegisterBase));
    }
}
internal sealed class PointerCheckOperator : ParameterizedCommand
{
    [System.Runtime.CompilerServices.SpecialName]
    public override RuleRegistry.Command GetDescriptor()
    {
        return RuleRegistry.Command.isvalidptr;
    }
    public override string Name
    {
        get
        {
            return this.GetDescriptor().ToString();
        }
    }
}
internal sealed class ConfigEntry
{
    private string key;
    private string value;
    [System.Text.Json.Serialization.JsonPropertyName(";..,,;,.,,.,,....;;;.;,,;...,;")]
    public string Key
    {
        get
        {
            return this.key;
        }
        set
        {
            this.key = value;
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",..;...,.;.;,..,.;..,;;,,;,;;.")]
    public string Value
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
        }
    }
}

public sealed class FieldDefinition2
{
    private string description;
    private string title;
    private bool isEnabled = true;
    private string label = ResourceStringTable.GetString(105034911);
    private string address = ResourceStringTable.GetString(105053439);
    private string tooltip = ResourceStringTable.GetString(105050601);
    private int width;
    private bool isReadOnly;
    private bool isVisible = true;
    private bool isRequired = true;
    private bool isSortable = true;
    private ColumnType kind = (ColumnType)7;
    private ElementTemplate template;
    private App.ValueDisplayType displayType;
    private string comboBoxValues;
    private string format;
    [System.Text.Json.Serialization.JsonPropertyName("...,..;,,,.,.,;;,;;,;;.,;;,..;")]
    public string Description
    {
        get
        {
            return this.description;
        }
        set
        {
            bool unchanged = value == this.description;
            if (!unchanged)
            {
                this.description = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105021336));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";;.;;..,.,,;,.;;;.;,;,...,;..;")]
    public string Title
    {
        get
        {
            return this.title;
        }
        set
        {
            bool unchanged = value == this.title;
            if (!unchanged)
            {
                this.title = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917267));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",;,..,,;,.;.;,;.,,;,;;,;;.,,,,")]
    public bool IsEnabled
    {
        get
        {
            return this.isEnabled;
        }
        set
        {
            bool unchanged = value == this.isEnabled;
            if (!unchanged)
            {
                this.isEnabled = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105087018));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",;,..;,,.......,...;,.,;.,,;;;")]
    public string Label
    {
        get
        {
            return this.label;
        }
        set
        {
            bool unchanged = value == this.label;
            if (!unchanged)
            {
                this.label = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105037085));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";..,,;....,....,;..,,;.;.;..;.")]
    public string Address
    {
        get
        {
            return this.address;
        }
        set
        {
            bool unchanged = value == this.address;
            if (!unchanged)
            {
                this.address = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105045138));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(".,..,;;.......;.,.,;.,.;.,.;.,")]
    public string Tooltip
    {
        get
        {
            return this.tooltip;
        }
        set
        {
            bool unchanged = value == this.tooltip;
            if (!unchanged)
            {
                this.tooltip = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917283));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName("...,,;.,;,.,;;,,;,,;.;,;,;.;..")]
    public ColumnType Kind
    {
        get
        {
            return this.kind;
        }
        set
        {
            bool unchanged = value == this.kind;
            if (!unchanged)
            {
                this.kind = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105037180));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";;.;,,.,.,.,.,.,,....;.;,.,;;,")]
    public int Width
    {
        get
        {
            return this.width;
        }
        set
        {
            bool unchanged = value == this.width;
            if (!unchanged)
            {
                this.width = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105084268));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,,;;;,;;;;..;,;.,..,;,,.;.,,.")]
    public bool IsReadOnly
    {
        get
        {
            return this.isReadOnly;
        }
        set
        {
            bool unchanged = value == this.isReadOnly;
            if (!unchanged)
            {
                this.isReadOnly = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917418));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,,;;;...;;..;,;.,..,;,,.;.,,.")]
    public bool IsVisible
    {
        get
        {
            return this.isVisible;
        }
        set
        {
            bool unchanged = value == this.isVisible;
            if (!unchanged)
            {
                this.isVisible = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105052940));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",;,;.,,.;.;,;;....;,;.;,;,,,..")]
    public bool IsRequired
    {
        get
        {
            return this.isRequired;
        }
        set
        {
            bool unchanged = value == this.isRequired;
            if (!unchanged)
            {
                this.isRequired = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917293));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,;;,,....;,;.,,,,;;,;.,;....,")]
    public bool IsSortable
    {
        get
        {
            return this.isSortable;
        }
        set
        {
            bool unchanged = value == this.isSortable;
            if (!unchanged)
            {
                this.isSortable = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917309));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(",..;...,.,;;.;,.,.,;,,.,;.,,.;")]
    public ElementTemplate Template
    {
        get
        {
            return this.template;
        }
        set
        {
            bool unchanged = value == this.template;
            if (!unchanged)
            {
                this.template = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917325));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";;..;.,.,.;.;.,,,.,,.,..;.;;..")]
    public App.ValueDisplayType DisplayType
    {
        get
        {
            return this.displayType;
        }
        set
        {
            bool unchanged = value == this.displayType;
            if (!unchanged)
            {
                this.displayType = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105037532));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,,;;,;.;..;,,.,;,,;,.;.,.,,,.")]
    public string ComboBoxValues
    {
        get
        {
            return this.comboBoxValues;
        }
        set
        {
            bool unchanged = value == this.comboBoxValues;
            if (!unchanged)
            {
                this.comboBoxValues = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(104917393));
            }
        }
    }
    [System.Text.Json.Serialization.JsonPropertyName(";,..,.;..,;.,;,...;,;.;;;.;.;;")]
    public string Format
    {
        get
        {
            return this.format;
        }
        set
        {
            bool unchanged = value == this.format;
            if (!unchanged)
            {
                this.format = value;
                this.OnPropertyChanged(ResourceStringTable.GetString(105037108));
            }
        }
    }
    public FieldDefinition2()
    {
    }
    private void OnPropertyChanged(string propertyName)
    {
    }
}
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public readonly struct RegisterValue : IEquatable<RegisterValue>
{
    public readonly Register2 Value;
    internal RegisterValue(Register2 register)
    {
        bool invalid = !RegisterTable.IsGroupG(register);
        if (invalid)
        {
            throw new ArgumentException(string.Concat(new object[]
            {
                ResourceStringTable.GetString(105054719),
                register,
                ResourceStringTable.GetString(105055000)
            }), ResourceStringTable.GetString(105055034));
        }
        this.Value = register;
    }
    public static implicit operator Register2(RegisterValue register)
    {
        return register.Value;
    }
    public bool Equals(RegisterValue other)
    {
        return this.Value == other.Value;
    }
    public override int GetHashCode()
    {
        return (int)this.Value;
    }
    public override bool Equals(object obj)
    {
        bool result;
        if (obj is RegisterValue)
        {
            RegisterValue other = (RegisterValue)obj;
            result = this.Equals(other);
        }
        else
        {
            result = false;
        }
        return result;
    }
    public static bool operator ==(RegisterValue left, RegisterValue right)
    {
        return left.Equals(right);
    }
    public static bool operator !=(RegisterValue left, RegisterValue right)
    {
        return !left.Equals(right);
    }
}
