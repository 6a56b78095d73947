// The x86 core: the files name the types of the Iced package under other names.
// Never `using Iced.Intel;` in the other files: Instruction, Encoder, CodeWriter and Formatter mean other things there.
global using Register2 = Iced.Intel.Register;
global using Operand = Iced.Intel.Code;
global using CodeWriter2 = Iced.Intel.Instruction;
global using OperandKind2 = Iced.Intel.OpKind;
global using MemoryMode = Iced.Intel.CodeSize;
global using ElementKind2 = Iced.Intel.FlowControl;
global using EmitFlags = Iced.Intel.DecoderOptions;
global using ByteArrayView = Iced.Intel.ByteArrayCodeReader;
global using Resolver = Iced.Intel.ISymbolResolver;
global using Entry = Iced.Intel.SymbolResult;
global using AddressingMode = Iced.Intel.TupleType;
global using HandleFlags = Iced.Intel.AssemblerOperandFlags;
