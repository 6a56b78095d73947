/// <summary>
/// The base a number is written in; ChunkHeader.GetKind picks one of these for IntegerFormatter.
/// </summary>
internal enum DisplayMode
{
    Hexadecimal,
    Decimal,
    Octal,
    Binary,
}
