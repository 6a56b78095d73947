/*
 * The kind a TableRecord carries in its first field, a 32-bit code. No file names a value of it.
 */
internal enum EventKind
{
}
