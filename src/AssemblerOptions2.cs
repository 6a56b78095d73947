/// <summary>
/// How OperandBytes picks among the encodings of one instruction. None takes the shortest (8-bit
/// branch offsets and sign-extended 8-bit immediates where the values fit). ShortEncoding leaves
/// those short forms out and takes the shortest full-width one (32-bit branch offsets and
/// immediates), which is how a line that now assembles shorter can get back the length it had.
/// </summary>
internal enum AssemblerOptions2
{
	None,
	ShortEncoding,
}
